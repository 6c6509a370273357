namespace Simulation
{
    /// <summary>
    /// Observes the player leaving the battle, with the pause status it shares with the pause menu.
    /// </summary>
    internal sealed class BattleLeftEventObserver
    {
        private readonly StatusObservable _pauseStatus;

        public BattleLeftEventObserver(StatusObservable pauseStatus)
        {
            _pauseStatus = pauseStatus;
        }
    }
}
