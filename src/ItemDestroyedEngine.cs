using Svelto.ES.Legacy;
using Svelto.Ticker;

/// <summary>
/// Destroys the items.
/// </summary>
internal sealed class ItemDestroyedEngine : IEngine, ITickable
{
    public void Tick(float deltaSec)
    {
    }
}
