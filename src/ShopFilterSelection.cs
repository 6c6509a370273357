/// <summary>
/// The shop's filter as its widgets set it. Selections count from 1, 0 is none: cost band, class
/// row and column, tier, sort mode, movement, weapon, search field, rarity, search mode; then the
/// search text.
/// </summary>
internal sealed class ShopFilterSelection
{
    public uint costBand;
    public uint classRow;
    public uint classColumn;
    public uint tier;
    public uint sortMode;
    public uint movement;
    public uint weapon;
    public uint searchField;
    public uint rarity;
    public uint searchMode;
    public string searchText = string.Empty;
}
