namespace Simulation
{
    /// <summary>
    /// Marks a part's script that may be switched off while its robot is off screen.
    /// </summary>
    internal interface IDisableOffScreen
    {
    }
}
