namespace Simulation.Pit
{
    /// <summary>
    /// The result of a Pit match.
    /// </summary>
    internal sealed class PitMatchResultController
    {
    }
}
