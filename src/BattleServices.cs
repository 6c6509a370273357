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

    /// <summary>
    /// How a player is named in the battle's telemetry: its name, or its number for a slot without one.
    /// </summary>
    public string GetPlayerId(int slot)
    {
        string name;
        return _names.TryGetValue(slot, out name) ? name : slot.ToString();
    }
}
