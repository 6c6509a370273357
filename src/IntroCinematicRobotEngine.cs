using Svelto.ES.Legacy;
using Svelto.Ticker;

/// <summary>
/// The robots of a battle's intro.
/// </summary>
internal sealed class IntroCinematicRobotEngine : IEngine, ITickable
{
    public void Tick(float deltaSec)
    {
    }
}
