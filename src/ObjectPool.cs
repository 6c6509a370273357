using Svelto.IoC;
using UnityEngine;

/// <summary>
/// The weapons' objects by slot: the object of the cube in that cell of the player's robot.
/// </summary>
internal sealed class ObjectPool
{
    [Inject]
    public TargetEntryCache Machines { private get; set; }

    public GameObject GetWeaponObject(Byte3 slot, int playerIndex)
    {
        WeaponMount mount = Machines.Get(TargetType.Player, playerIndex).GetMount(slot);
        return mount == null ? null : mount.GetCubeObject();
    }
}
