/*
 * Turns one frame of character input into a throttled network event. Movement axes are reduced to
 * their signs and compared, with the buttons and flags, against the values from the last send. A
 * difference, or look input followed by 15 seconds without a send, marks the input as changed. A
 * send then happens only once at least 0.125 seconds have passed since the previous one. The last*
 * fields, inputChanged, lookInputActive and buttonFlagLatched carry over between calls until the
 * next send resets them.
 */
using Rewired;
using Svelto.Context;
using Svelto.ES.Legacy;
using Svelto.IoC;
using UnityEngine;
using Utility;

internal sealed class CharacterInputHandler : MachineTrackerBase, IComponent, IInputComponent
{
	private bool lastFirstButton;
	private bool lastSecondButton;
	private int lastHorizontalSign;
	private int lastVerticalSign;
	private bool lastActionFlag;
	private bool lastButtonFlag;
	/// <summary>
	/// ORs together every press reported since the last send, so a press seen on a call that could
	/// not send still reaches a later message.
	/// </summary>
	private bool buttonFlagLatched;
	private bool inputChanged;
	private bool lookInputActive;
	private float lastSendTime;
	private NetworkEventSink eventSender;
	private BaseStatus playerState;
	private InputButtonState buttonState;
	private PlayerActionState actionState;
	private PlayerInputGate inputGate;
	[Inject]
	public NetworkEventSink EventSender
	{
		private get { return eventSender; }
		
		set { eventSender = value; }
	}

	[Inject]
	public BaseStatus PlayerState
	{
		private get { return playerState; }
		
		set { playerState = value; }
	}

	[Inject]
	public InputButtonState ButtonState
	{
		private get { return buttonState; }
		
		set { buttonState = value; }
	}

	[Inject]
	public PlayerActionState ActionState
	{
		private get { return actionState; }
		
		set { actionState = value; }
	}

	[Inject]
	public PlayerInputGate InputGate
	{
		private get { return inputGate; }
		
		set { inputGate = value; }
	}

	public void HandleCharacterInput(InputCharacterData input)
	{
		// This return comes before ButtonState.Clear, so a pending press stays in ButtonState
		// while the gate is closed or the local player is inactive.
		if (!InputGate.IsOpen() || !PlayerState.IsLocalPlayerActive())
		{
			return;
		}
		float horizontal = input.data[0];
		float vertical = input.data[1];
		bool firstButton = input.data[2] != 0f;
		bool secondButton = input.data[3] != 0f;
		bool actionFlag = ActionState.IsActing(PlayerState.GetLocalPlayerId());
		bool buttonFlag = ButtonState.WasPressed();
		ButtonState.Clear();
		// Only the sign is compared, so horizontal moving from 0.3 to 0.9 is no change, while 0.3
		// to -0.1 is one; the message still carries the raw values.
		int horizontalSign = 0;
		int verticalSign = 0;
		if (horizontal > 0f)
		{
			horizontalSign = 1;
		}
		else if (horizontal < 0f)
		{
			horizontalSign = -1;
		}
		if (vertical > 0f)
		{
			verticalSign = 1;
		}
		else if (vertical < 0f)
		{
			verticalSign = -1;
		}

		if (horizontalSign != lastHorizontalSign || verticalSign != lastVerticalSign || firstButton != lastFirstButton || secondButton != lastSecondButton || actionFlag != lastActionFlag || buttonFlag != lastButtonFlag)
		{
			inputChanged = true;
		}

		buttonFlagLatched |= buttonFlag;
		float lookX = input.data[4];
		float lookY = input.data[5];
		bool thirdButton = input.data[6] != 0f;
		bool fourthButton = input.data[7] != 0f;
		// Look axes and the third and fourth buttons never set inputChanged directly; they only
		// arm the 15-second resend below.
		if (lookX != 0f || lookY != 0f || thirdButton || fourthButton)
		{
			lookInputActive = true;
		}

		if (lookInputActive && (Time.time - lastSendTime) > 15f)
		{
		    inputChanged = true;
		}

		// inputChanged is cleared only here, so a change seen 0.05 seconds after a send still goes
		// out on a later call past 0.125 seconds, even if the input has reverted by then.
		if (inputChanged && (Time.time - lastSendTime) > 0.125f)
		{
			inputChanged = false;
			lookInputActive = false;
			lastSendTime = Time.time;
			PlayerInputMessage message = new PlayerInputMessage(PlayerState.GetLocalPlayerId(), new PlayerInputMovement(horizontal, vertical, firstButton, secondButton, actionFlag), new PlayerInputButtonFlag(buttonFlagLatched));
			EventSender.SendEvent(NetworkEvents.NetworkEvent.OnPlayerInputChanged, message);
			lastFirstButton = firstButton;
			lastSecondButton = secondButton;
			lastHorizontalSign = horizontalSign;
			lastVerticalSign = verticalSign;
			// This stores this call's flag, not the latched value, so later comparisons use the
			// most recent reading.
			lastButtonFlag = buttonFlag;
			lastActionFlag = actionFlag;
			buttonFlagLatched = false;
		}
	}
}
