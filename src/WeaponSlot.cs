/// <summary>
/// A weapon in a player's loadout.
/// </summary>
internal abstract class WeaponSlot
{
    public abstract WeaponCategory GetCategory();
}
