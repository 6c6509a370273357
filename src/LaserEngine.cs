using Svelto.ES.Legacy;
using Svelto.Ticker;

/// <summary>
/// The lasers.
/// </summary>
internal sealed class LaserEngine : IEngine, ITickable
{
    public void Tick(float deltaSec)
    {
    }
}
