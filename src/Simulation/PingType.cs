namespace Simulation
{
    /// <summary>
    /// The kind of a ping a player puts on the map.
    /// </summary>
    internal enum PingType
    {
    }
}
