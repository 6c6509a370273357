using Svelto.Ticker;

/// <summary>
/// The destruction of the spawn areas.
/// </summary>
internal sealed class SpawnAreaDestructionController : ITickable
{
    public void Tick(float deltaSec)
    {
    }
}
