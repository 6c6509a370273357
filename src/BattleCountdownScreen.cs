using Svelto.IoC;
using UnityEngine;

/// <summary>
/// The battle countdown: opening it asks the lobby for a battle in the chosen mode, and it shows
/// the lobby's status and queue. Closing it takes the player out of the queue, also while the
/// lobby connection is being made (a blocked player stops the lobby session), unless the match is
/// being entered.
/// </summary>
internal sealed class BattleCountdownScreen : MonoBehaviour, DialogueScreenBase
{
    public UILabel statusLabel;
    public UILabel queueLabel;

    [Inject]
    internal LobbyRegistration Registration { private get; set; }

    [Inject]
    internal LobbyStatusModel LobbyStatus { private get; set; }

    [Inject]
    internal GuiScreenManager GuiManager { private get; set; }

    public GuiScreens GetGuiScreen()
    {
        return GuiScreens.BattleCountdown;
    }

    public bool IsScreenActive()
    {
        return gameObject.activeSelf;
    }

    public OpenResult ShowScreen()
    {
        gameObject.SetActive(true);
        Registration.RequestRegistration();
        return OpenResult.Opened;
    }

    public bool HideScreen()
    {
        gameObject.SetActive(false);
        if (Registration.IsBlocked())
        {
            Registration.RequestStopSession();
        }
        else if (Registration.IsRegistering() || Registration.IsDeregistered())
        {
            Registration.RequestDeregistration();
        }
        return true;
    }

    public bool IsModal()
    {
        return true;
    }

    public void OnVisibilityChanged(bool visible)
    {
    }

    public TopBarStyle GetStyle()
    {
        return TopBarStyle.Default;
    }

    public ShortCutMode GetShortCutMode()
    {
        return ShortCutMode.OnlyGUINoSwitching;
    }

    public bool UsesBlur()
    {
        return true;
    }

    public void OnLeaveQueueClicked()
    {
        GuiManager.ApplyInput(GuiScreens.BattleCountdown, GuiInputType.Hide);
    }

    private void Update()
    {
        statusLabel.text = LobbyStatus.StatusText;
        queueLabel.text = LobbyStatus.QueueText;
    }
}
