using Svelto.Context;
using Svelto.IoC;

/// <summary>
/// The social server's events in the garage: once the context is up it signs in to the social
/// server and listens for a friend removed, which it logs, and a new platoon leader, which it
/// logs and hands to the chat as a platoon change.
/// </summary>
internal sealed class SocialEventListeners : IWaitForFrameworkInitialization, IWaitForFrameworkDestruction
{
    private PhotonEventRouter _router;

    [Inject] internal ChatControllerBase Chat { private get; set; }

    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        var social = new GamePhotonPeer(ConfigInitializer.Get("SocialService"));
        social.Login(result => social.Sync(Listen, Failed), Failed);
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        if (_router != null)
        {
            _router.Close();
        }
    }

    private void Listen(PhotonEventRouter router)
    {
        _router = router;
        var listeners = new ListenerFactory2();
        router.Register((PhotonEventHandler)listeners.CreateListener<ISocialHandler, FriendList>(OnFriendRemoved));
        router.Register((PhotonEventHandler)listeners.CreateListener<IPlatoonLeaderChangedListener, MachineData>(OnPlatoonLeaderChanged));
    }

    private void OnFriendRemoved(FriendList list)
    {
        Utility.Console.Log("Friend removed: " + list.FriendName + ", " + list.Friends.Count + " friends left");
    }

    private void OnPlatoonLeaderChanged(MachineData platoon)
    {
        Utility.Console.Log("Platoon leader is now " + platoon.GetLeader());
        Chat.OnPlatoonChanged(platoon);
    }

    private void Failed(System.Exception error)
    {
        Utility.Console.LogWarning("Social server: " + error.Message);
    }
}
