namespace Simulation.Pit
{
    /// <summary>
    /// The pause menu of Pit battles, with the pause status it shares with the battle-left
    /// observers.
    /// </summary>
    internal sealed class PitIPauseMenuController : IPauseMenuController
    {
        private readonly StatusObservable _pauseStatus;

        public PitIPauseMenuController(StatusObservable pauseStatus)
        {
            _pauseStatus = pauseStatus;
        }
    }
}
