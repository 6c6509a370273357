namespace Simulation
{
    /// <summary>
    /// What a rotor's flight keeps from step to step.
    /// </summary>
    internal sealed class RotorState
    {
    }
}
