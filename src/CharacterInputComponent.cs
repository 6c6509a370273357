using System;
using System.Runtime.CompilerServices;
using Svelto.ES.Legacy;

internal sealed class CharacterInputComponent : MachineTrackerBase, IInputCharacterSource, IInputComponent, IComponent
{
	private Action<InputCharacterData> eventhandler_inputcharacterdata;

	public CharacterInputComponent()
	{
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddCharacterInputListener(Action<InputCharacterData> value)
	{
		this.eventhandler_inputcharacterdata += value;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveCharacterInputListener(Action<InputCharacterData> value)
	{
		this.eventhandler_inputcharacterdata -= value;
	}

	public void HandleCharacterInput(InputCharacterData icd)
	{
		// With no listener registered the input goes nowhere.
		this.eventhandler_inputcharacterdata?.Invoke(icd);
	}
}
