/// <summary>
/// The sound of the repair gun's laser.
/// </summary>
internal abstract class RepairGunLaserSfx
{
}
