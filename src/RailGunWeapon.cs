using UnityEngine;

/// <summary>
/// The rail gun.
/// </summary>
internal abstract class RailGunWeapon : WeaponBehaviour
{
    public abstract void Fire(bool isRemote, bool isVisible, bool isLocal, Vector3 upNormal, Vector3 direction, bool isHit, bool isBlocked, BuffEntity rangeData, TargetType shooterType);

    public abstract void ApplyRecoil(Rigidbody body, Vector3 direction, Vector3 position);
}
