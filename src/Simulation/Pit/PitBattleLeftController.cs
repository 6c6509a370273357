namespace Simulation.Pit
{
    /// <summary>
    /// The events of a player leaving a Pit battle.
    /// </summary>
    internal sealed class PitBattleLeftController : BattleLeftController
    {
    }
}
