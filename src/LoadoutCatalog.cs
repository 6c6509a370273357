using System.Collections.Generic;

/// <summary>
/// The players' weapons by slot.
/// </summary>
internal abstract class LoadoutCatalog
{
    public abstract Dictionary<int, WeaponSlot> GetWeapons(int playerIndex);
}
