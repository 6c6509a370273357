namespace Simulation.Pit
{
    /// <summary>
    /// The attack events of Pit battles.
    /// </summary>
    internal sealed class PitPlayerAttackEvents : PlayerAttackEvents
    {
    }
}
