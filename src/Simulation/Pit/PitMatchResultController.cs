namespace Simulation.Pit
{
    /// <summary>
    /// The result of a Pit match, as in the other modes.
    /// </summary>
    internal sealed class PitMatchResultController : MatchResultController
    {
    }
}
