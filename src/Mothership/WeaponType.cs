namespace Mothership
{
    /// <summary>
    /// A robot's main weapon, as the community shop filters it.
    /// </summary>
    internal enum WeaponType
    {
        LASER,
        PLASMA,
        RAIL
    }
}
