namespace Simulation.Pit
{
    /// <summary>
    /// The local player's base in a Pit battle.
    /// </summary>
    internal sealed class PitPlayerBase : PlayerBase
    {
    }
}
