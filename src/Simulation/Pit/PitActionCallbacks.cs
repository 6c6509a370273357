namespace Simulation.Pit
{
    /// <summary>
    /// The intro before a Pit round.
    /// </summary>
    internal sealed class PitActionCallbacks : ActionCallbacks
    {
    }
}
