using Svelto.Ticker;

/// <summary>
/// The camera's binding to the local robot.
/// </summary>
internal sealed class CameraBinding : ITickable
{
    public void Tick(float deltaSec)
    {
    }
}
