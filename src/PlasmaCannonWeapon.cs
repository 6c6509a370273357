using UnityEngine;

/// <summary>
/// The plasma cannon.
/// </summary>
internal abstract class PlasmaCannonWeapon : WeaponBehaviour
{
    public abstract void Fire(Vector3 enemyVector, Vector3 position, Vector3 upNormal, bool isRemote, bool isLocal, BuffEntity rangeData, TargetType shooterType);
}
