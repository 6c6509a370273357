namespace Simulation
{
    /// <summary>
    /// Marks a part's script that a multiplayer match switches off on robots it does not simulate.
    /// </summary>
    internal interface IDisableInMultiplayer
    {
    }
}
