using System.Collections.Generic;

/// <summary>
/// The names of the match's players, by slot.
/// </summary>
internal sealed class BattleServices : IBattleServices
{
    private readonly Dictionary<int, string> _names = new Dictionary<int, string>();

    public void SetPlayerName(int slot, string name)
    {
        _names[slot] = name;
    }

    public string GetPlayerName(int slot)
    {
        return _names[slot];
    }
}
