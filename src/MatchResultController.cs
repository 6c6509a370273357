using ExitGames.Client.Photon;
using Svelto.Context;
using Svelto.IoC;

/// <summary>
/// The result of a Normal, Ranked or Classic match: when the game server reports the match over
/// through the match's session (parameter 1: won), a win runs the victory and a loss quits the
/// battle. It stops listening when the battle ends.
/// </summary>
internal sealed class MatchResultController : PhotonEventHandler, IInjectionAware, IWaitForFrameworkDestruction
{
    public const byte MatchOverEvent = 40;

    [Inject]
    public IObjectBuilder CommandFactory { private get; set; }

    [Inject]
    internal ApiSession MatchSession { private get; set; }

    private PhotonEventRouter _router;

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

    public int GetCode()
    {
        return MatchOverEvent;
    }

    public void OnGamePlayerEvent(EventData eventData)
    {
        if ((bool)eventData.Parameters[1])
        {
            CommandFactory.Build<VictoryCommand>().Execute();
        }
        else
        {
            CommandFactory.Build<QuitBattleCommand>().Inject(new bkk { zuh = false }).Execute();
        }
    }
}
