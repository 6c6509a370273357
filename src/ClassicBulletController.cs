/// <summary>
/// The bullets of Classic battles: the local player's rail guns and plasma cannons fire as in the
/// other modes.
/// </summary>
internal sealed class ClassicBulletController : WeaponInputController
{
    protected override bool Fires(WeaponCategory kind)
    {
        return kind != WeaponCategory.LaserCannon;
    }
}
