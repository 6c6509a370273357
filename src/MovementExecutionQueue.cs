using Svelto.Ticker;

/// <summary>
/// Runs the queued movements of a Normal or Ranked battle.
/// </summary>
internal sealed class MovementExecutionQueue : ITickable
{
    public void Tick(float deltaSec)
    {
    }
}
