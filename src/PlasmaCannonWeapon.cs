using UnityEngine;

/// <summary>
/// The plasma cannon.
/// </summary>
internal sealed class PlasmaCannonWeapon : WeaponBehaviour
{
    public PlasmaCannonWeapon(BaseWeapon weapon) : base(weapon)
    {
    }

    public void Fire(Vector3 position, Vector3 offset, Vector3 upNormal, bool isRemote, bool isLocal, BuffEntity rangeData, TargetType shooterType)
    {
        ShowShot("Plasma cannon", isRemote);
    }
}
