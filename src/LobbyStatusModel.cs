using System;

/// <summary>
/// Where the player stands with the lobby, as the battle countdown shows it: the registration's
/// status (idle again once deregistered), the queue info the lobby last sent and the lobby's
/// errors. A match is entered only while registered.
/// </summary>
internal sealed class LobbyStatusModel
{
    internal enum LobbyState
    {
        Idle,
        RegistrationRequestSent,
        Registered,
        ShowingAFKWarning,
        WaitingForBlockTimeCompletionDueToAFK
    }

    private LobbyRegistration _registration;
    private LobbyState _status;
    private string _queueInfo = string.Empty;

    public LobbyRegistration Registration
    {
        get
        {
            return _registration;
        }
        set
        {
            _registration = value;
            _registration.AddDeregisteredListener(() => SetStatus(LobbyState.Idle));
        }
    }

    public string StatusText
    {
        get { return _status.ToString(); }
    }

    public string QueueText
    {
        get { return _status == LobbyState.Registered ? _queueInfo : string.Empty; }
    }

    public void SetStatus(LobbyState status)
    {
        if (status != _status)
        {
            _status = status;
            Utility.Console.Log("Lobby status: " + status);
        }
    }

    public void NotifyRegistered()
    {
        _queueInfo = string.Empty;
        SetStatus(LobbyState.Registered);
    }

    public void UpdateQueueInfo(int playersQueued, int playersPerMatch, int expectedWaitSeconds)
    {
        _queueInfo = playersQueued + " of " + playersPerMatch + " players queued, about " + expectedWaitSeconds + " s";
        Utility.Console.Log("Lobby queue: " + _queueInfo);
    }

    public bool CanEnterGame()
    {
        return _status == LobbyState.Registered;
    }

    public void ShowError(ErrorCode2 code, string text, Action onClosed)
    {
        ErrorWindow.ShowErrorWindow(new GenericErrorData(Localizer<LocalizedKey>.GetInstance().GetTitle(code), text, null, onClosed));
    }
}
