using Svelto.ES.Legacy;
using Svelto.Ticker;

/// <summary>
/// The effects of grenades' impacts.
/// </summary>
internal sealed class GrenadeImpactEffectEngine : IEngine, ITickable
{
    public void Tick(float deltaSec)
    {
    }
}
