namespace Mothership
{
    /// <summary>
    /// Holds the battle mode the player chose in the garage.
    /// </summary>
    internal sealed class GameModeSelector
    {
        private GameModeType _chosenGameMode;

        public void SetChosenGameMode(GameModeType gameMode)
        {
            _chosenGameMode = gameMode;
            Utility.Console.Log("Game mode chosen: " + gameMode);
        }

        /// <summary>
        /// The lobby queue the player registers in: the chosen mode.
        /// </summary>
        public GameModeType GetQueueType()
        {
            return _chosenGameMode;
        }
    }
}
