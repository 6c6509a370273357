namespace Simulation
{
    /// <summary>
    /// A part told whether its robot is another player's.
    /// </summary>
    internal interface IRemoteMultiplayer
    {
        bool isRemotePlayer { set; }
    }
}
