namespace Simulation
{
    /// <summary>
    /// How a battle ended for the player.
    /// </summary>
    internal enum GameStateResult
    {
        Won,
        Lost,
        Quit
    }
}
