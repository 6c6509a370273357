using System.Collections.Generic;

/// <summary>
/// What a shop page asks for: the page and its size, the classes, the tier's rating range (-1
/// when unset), and the selections of the filter widgets (0 for none) with the search text.
/// </summary>
internal sealed class ShopItemsFilter
{
    private uint _page = 1;
    private uint _pageSize = 100;
    private readonly HashSet<RobotClass> _classes = new HashSet<RobotClass>();
    private readonly HashSet<RobotClass> _rowClasses = new HashSet<RobotClass>();
    private readonly HashSet<RobotClass> _columnClasses = new HashSet<RobotClass>();

    public uint sortMode;
    public uint costBand;
    public int minRating = -1;
    public int maxRating = -1;
    public uint rarity;
    public uint searchMode;
    public string searchText = string.Empty;
    public uint weapon;
    public uint movement;
    public uint searchField;

    public uint GetPage()
    {
        return _page;
    }

    public void SetPage(uint page)
    {
        _page = page;
    }

    public uint GetPageSize()
    {
        return _pageSize;
    }

    public void SetPageSize(uint pageSize)
    {
        _pageSize = pageSize;
    }

    public HashSet<RobotClass> GetClasses()
    {
        return _classes;
    }

    public HashSet<RobotClass> GetRowClasses()
    {
        return _rowClasses;
    }

    public HashSet<RobotClass> GetColumnClasses()
    {
        return _columnClasses;
    }

    public void SetSortMode(uint value)
    {
        sortMode = value;
    }

    public void SetCostBand(uint value)
    {
        costBand = value;
    }

    public void SetMinRating(int value)
    {
        minRating = value;
    }

    public void SetMaxRating(int value)
    {
        maxRating = value;
    }

    public void SetRarity(uint value)
    {
        rarity = value;
    }

    public void SetSearchMode(uint value)
    {
        searchMode = value;
    }

    public void SetSearchText(string value)
    {
        searchText = value ?? string.Empty;
    }

    public void SetWeapon(uint value)
    {
        weapon = value;
    }

    public void SetMovement(uint value)
    {
        movement = value;
    }

    public void SetSearchField(uint value)
    {
        searchField = value;
    }
}
