using Svelto.ES.Legacy;
using Svelto.Ticker;

/// <summary>
/// Moves the grenades.
/// </summary>
internal sealed class GrenadeEngine : IEngine, ITickable
{
    public void Tick(float deltaSec)
    {
    }
}
