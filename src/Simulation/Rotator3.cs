namespace Simulation
{
    /// <summary>
    /// A turn about three axes.
    /// </summary>
    internal sealed class Rotator3
    {
    }
}
