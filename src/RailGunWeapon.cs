using UnityEngine;

/// <summary>
/// The rail gun.
/// </summary>
internal sealed class RailGunWeapon : WeaponBehaviour
{
    public RailGunWeapon(BaseWeapon weapon) : base(weapon)
    {
    }

    public void Fire(bool isRemote, bool isVisible, bool isLocal, Vector3 upNormal, Vector3 origin, bool isHit, bool isBlocked, BuffEntity rangeData, TargetType shooterType)
    {
        ShowShot("Rail gun", isRemote);
    }
}
