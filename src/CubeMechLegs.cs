/// <summary>
/// Stops the legs of the robots once the battle is over; legs read whether they are stopped.
/// </summary>
internal sealed class CubeMechLegs : ICubeMechLegs
{
    public bool stopped { get; private set; }

    public void Stop()
    {
        stopped = true;
    }
}
