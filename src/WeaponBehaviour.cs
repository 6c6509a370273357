using UnityEngine;

/// <summary>
/// What a weapon does when it fires.
/// </summary>
internal abstract class WeaponBehaviour
{
    public abstract Vector3 GetPivotOffset();
}
