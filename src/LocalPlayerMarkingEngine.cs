using Svelto.ES.Legacy;
using Svelto.Ticker;

/// <summary>
/// Marks the local player in a Normal or Ranked battle.
/// </summary>
internal sealed class LocalPlayerMarkingEngine : IComponent, ITickable
{
    public void Tick(float deltaSec)
    {
    }
}
