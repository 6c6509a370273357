using ExitGames.Client.Photon;

/// <summary>
/// Base of the social server's event listeners: registered on an event router, each one handles the
/// events of its code.
/// </summary>
internal abstract class NakedSignalBase : PhotonEventHandler
{
    public abstract SocialServiceLayer.Photon.SocialEventCode GetEventCode();

    protected abstract void HandleEvent(EventData eventData);

    public int GetCode()
    {
        return (int)GetEventCode();
    }

    public void OnGamePlayerEvent(EventData eventData)
    {
        HandleEvent(eventData);
    }
}
