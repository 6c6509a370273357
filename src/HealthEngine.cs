using Svelto.ES.Legacy;
using Svelto.Ticker;

/// <summary>
/// The robots' health.
/// </summary>
internal sealed class HealthEngine : IEngine, ITickable
{
    public void Tick(float deltaSec)
    {
    }
}
