using UnityEngine;

/// <summary>
/// The weapons' objects by slot.
/// </summary>
internal abstract class ObjectPool
{
    public abstract GameObject GetWeaponObject(Byte3 slot, int playerIndex);
}
