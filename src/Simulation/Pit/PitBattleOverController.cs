using Svelto.Ticker;

namespace Simulation.Pit
{
    /// <summary>
    /// The end of a Pit battle, and the player leaving it.
    /// </summary>
    internal sealed class PitBattleOverController : ITickable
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
}
