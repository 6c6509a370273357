using Svelto.Ticker;

/// <summary>
/// Simulates the destruction of items.
/// </summary>
internal sealed class ItemDestroyedSimulation : ITickable
{
    public void Tick(float deltaSec)
    {
    }
}
