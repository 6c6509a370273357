namespace Mothership
{
    /// <summary>
    /// How a robot moves, as the community shop filters it.
    /// </summary>
    internal enum MovementType
    {
        WHEEL,
        TRACK,
        LEG,
        HOVER
    }
}
