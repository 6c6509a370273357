namespace Simulation.Pit
{
    /// <summary>
    /// Keeps the players of a Pit battle inside its bounds.
    /// </summary>
    internal abstract class PitPlayerBoundsController
    {
    }
}
