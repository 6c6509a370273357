using Svelto.Ticker;

/// <summary>
/// The pickups of a Normal or Ranked battle.
/// </summary>
internal sealed class PickupController : ITickable
{
    public void Tick(float deltaSec)
    {
    }
}
