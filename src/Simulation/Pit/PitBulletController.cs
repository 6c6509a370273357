namespace Simulation.Pit
{
    /// <summary>
    /// The bullets of Pit battles.
    /// </summary>
    internal abstract class PitBulletController
    {
    }
}
