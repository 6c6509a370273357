using Svelto.ES.Legacy;
using Svelto.Ticker;

/// <summary>
/// Moves the bullets.
/// </summary>
internal sealed class BulletEngine : IEngine, ITickable
{
    public void Tick(float deltaSec)
    {
    }
}
