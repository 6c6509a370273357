namespace Simulation.Pit
{
    /// <summary>
    /// The end of a Pit battle, and the player leaving it.
    /// </summary>
    internal sealed class PitBattleOverController : OWRunTimeDataCollector
    {
    }
}
