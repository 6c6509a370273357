using UnityEngine;

/// <summary>
/// A weapon cube.
/// </summary>
internal abstract class BaseWeapon : MonoBehaviour
{
    public abstract WeaponBehaviour DoIHaveWeaponBehaviour();
}
