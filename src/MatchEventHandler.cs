using ExitGames.Client.Photon;
using Svelto.Context;
using Svelto.IoC;

/// <summary>
/// Handles the game server's events of one code, heard through the match's session until the
/// battle ends.
/// </summary>
internal abstract class MatchEventHandler : PhotonEventHandler, IInjectionAware, IWaitForFrameworkDestruction
{
    private PhotonEventRouter _router;

    [Inject]
    internal ApiSession MatchSession { private get; set; }

    void IInjectionAware.OnDependenciesInjected()
    {
        MatchSession.RegisterWhenReady(this, router => _router = router);
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        if (_router != null)
        {
            _router.Close();
        }
    }

    public abstract int GetCode();

    public abstract void OnGamePlayerEvent(EventData eventData);
}
