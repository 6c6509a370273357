using Svelto.Ticker;

/// <summary>
/// The battle's combat zone.
/// </summary>
internal sealed class CombatZoneController : ITickable
{
    public void Tick(float deltaSec)
    {
    }
}
