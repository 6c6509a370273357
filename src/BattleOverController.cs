using Simulation;
using Svelto.Ticker;

/// <summary>
/// The end of a Normal or Ranked battle, and the player leaving it.
/// </summary>
internal sealed class BattleOverController : ITickable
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
