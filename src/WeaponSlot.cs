/// <summary>
/// A weapon in a player's loadout: its kind.
/// </summary>
internal sealed class WeaponSlot
{
    private readonly WeaponCategory _category;

    public WeaponSlot(WeaponCategory category)
    {
        _category = category;
    }

    public WeaponCategory GetCategory()
    {
        return _category;
    }
}
