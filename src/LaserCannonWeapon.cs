using UnityEngine;

/// <summary>
/// The laser cannon.
/// </summary>
internal abstract class LaserCannonWeapon : WeaponBehaviour
{
    public abstract void Fire(TargetType shooterType, bool isRemote, bool isLocal, Vector3 upNormal, Vector3 direction, float distance, bool isHit, bool isBlocked, BuffEntity rangeData);

    public abstract void ApplyRecoil(Rigidbody body, Vector3 direction, Vector3 position);
}
