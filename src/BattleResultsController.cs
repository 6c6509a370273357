using Simulation;
using Svelto.Ticker;

/// <summary>
/// The results of a Classic battle, and the player leaving it.
/// </summary>
internal sealed class BattleResultsController : ITickable
{
    private BattleLeftEventObserver _battleLeftObserver;

    public void SetBattleLeftObserver(BattleLeftEventObserver battleLeftObserver)
    {
        _battleLeftObserver = battleLeftObserver;
    }

    public void Tick(float deltaSec)
    {
    }
}
