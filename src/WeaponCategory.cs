/// <summary>
/// The kinds of weapon.
/// </summary>
internal enum WeaponCategory
{
    LaserCannon,
    RailGun,
    PlasmaCannon,
    TeslaRam
}
