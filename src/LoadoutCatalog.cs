using System.Collections.Generic;
using Svelto.IoC;

/// <summary>
/// The players' weapons by slot: each weapon cube of a player's robot under its cell's grid key,
/// with the kind of weapon its cube type is.
/// </summary>
internal sealed class LoadoutCatalog
{
    [Inject]
    public TargetEntryCache Machines { private get; set; }

    public Dictionary<int, WeaponSlot> GetWeapons(int playerIndex)
    {
        var weapons = new Dictionary<int, WeaponSlot>();
        foreach (BuffEntity cube in Machines.Get(TargetType.Player, playerIndex).GetCubes())
        {
            if (cube.GetCube().weapon != null)
            {
                weapons[cube.AnchorPoint.GridKey()] = new WeaponSlot(cube.GetCube().weapon.Value);
            }
        }
        return weapons;
    }
}
