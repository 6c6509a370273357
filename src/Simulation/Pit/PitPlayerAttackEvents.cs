namespace Simulation.Pit
{
    /// <summary>
    /// The attack events of Pit battles.
    /// </summary>
    internal abstract class PitPlayerAttackEvents : IPlayerAttackEvents
    {
    }
}
