using System.Collections.Generic;

/// <summary>
/// What a shop page asks for: the page and its size, the classes, the tier's rating range (-1
/// when unset), and the selections of the filter widgets (0 for none) with the search text.
/// </summary>
internal sealed class agx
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

    public uint nep()
    {
        return _page;
    }

    public void neq(uint page)
    {
        _page = page;
    }

    public uint GetPageSize()
    {
        return _pageSize;
    }

    public void nes(uint pageSize)
    {
        _pageSize = pageSize;
    }

    public HashSet<RobotClass> net()
    {
        return _classes;
    }

    public HashSet<RobotClass> nev()
    {
        return _rowClasses;
    }

    public HashSet<RobotClass> ney()
    {
        return _columnClasses;
    }

    public void nfb(uint value)
    {
        sortMode = value;
    }

    public void nfd(uint value)
    {
        costBand = value;
    }

    public void nff(int value)
    {
        minRating = value;
    }

    public void nfh(int value)
    {
        maxRating = value;
    }

    public void nfj(uint value)
    {
        rarity = value;
    }

    public void nfl(uint value)
    {
        searchMode = value;
    }

    public void nfn(string value)
    {
        searchText = value ?? string.Empty;
    }

    public void nfp(uint value)
    {
        weapon = value;
    }

    public void nfr(uint value)
    {
        movement = value;
    }

    public void nft(uint value)
    {
        searchField = value;
    }
}
