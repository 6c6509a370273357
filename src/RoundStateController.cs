using Svelto.Ticker;

/// <summary>
/// The state of the round.
/// </summary>
internal sealed class RoundStateController : ITickable
{
    public void Tick(float deltaSec)
    {
    }
}
