using Svelto.Ticker;

/// <summary>
/// The boost pads of a Normal or Ranked battle.
/// </summary>
internal sealed class BoostPadManager : ITickable
{
    public void Tick(float deltaSec)
    {
    }
}
