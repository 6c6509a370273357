/// <summary>
/// The lasers of Classic battles: the local player's laser cannons fire as in the other modes.
/// </summary>
internal sealed class ClassicLaserController : WeaponInputController
{
    protected override bool Fires(WeaponCategory kind)
    {
        return kind == WeaponCategory.LaserCannon;
    }
}
