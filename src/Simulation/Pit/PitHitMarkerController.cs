namespace Simulation.Pit
{
    /// <summary>
    /// The hit markers of Pit battles.
    /// </summary>
    internal sealed class PitHitMarkerController : HitMarkerController
    {
    }
}
