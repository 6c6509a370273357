using UnityEngine;

/// <summary>
/// The laser cannon.
/// </summary>
internal sealed class LaserCannonWeapon : WeaponBehaviour
{
    public LaserCannonWeapon(BaseWeapon weapon) : base(weapon)
    {
    }

    public void Fire(TargetType shooterType, bool isRemote, bool isLocal, Vector3 upNormal, Vector3 origin, float distance, bool isHit, bool isBlocked, BuffEntity rangeData)
    {
        ShowShot("Laser cannon", isRemote);
    }
}
