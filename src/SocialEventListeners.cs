using System.Collections.Generic;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;

/// <summary>
/// The social server's events in the garage: once the context is up it signs in to the social
/// server, loads the player's friends and platoon (handed to the chat), and listens for a friend
/// removed, which it logs, and a new platoon leader, which it logs and hands to the chat as a
/// platoon change.
/// </summary>
internal sealed class SocialEventListeners : IWaitForFrameworkInitialization, IWaitForFrameworkDestruction
{
    private PhotonEventRouter _router;

    [Inject] internal ChatControllerBase Chat { private get; set; }

    [Inject] internal IServiceRequestFactory RequestFactory { private get; set; }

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
        RequestFactory.Create<LoadFriendListRequest>().SetAnswer(new ServiceAnswer<IList<FriendEntry>>(OnFriendsLoaded, LoadFailed)).Execute();
        RequestFactory.Create<LoadPlatoonRequest>().SetAnswer(new ServiceAnswer<MachineData>(OnPlatoonLoaded, LoadFailed)).Execute();
    }

    private void OnFriendsLoaded(IList<FriendEntry> friends)
    {
        Utility.Console.Log("Friends loaded: " + friends.Count);
    }

    private void OnPlatoonLoaded(MachineData platoon)
    {
        Utility.Console.Log("Platoon loaded: " + (platoon.IsInPlatoon() ? platoon.GetPlatoonId() + ", led by " + platoon.GetLeader() + ", " + platoon.GetMemberCount() + " members" : "none"));
        Chat.OnPlatoonChanged(platoon);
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

    private void LoadFailed(ServiceBehaviour behaviour)
    {
        Utility.Console.LogWarning("Social server: " + behaviour.errorBody);
    }
}
