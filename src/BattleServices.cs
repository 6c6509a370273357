using System.Collections.Generic;

/// <summary>
/// The names of the match's players, by player id; GetPlayerName finds a slot's player.
/// </summary>
internal sealed class BattleServices : IBattleServices
{
    private readonly Dictionary<int, string> _names = new Dictionary<int, string>();

    [Svelto.IoC.Inject]
    internal ActorIndexer Actors { private get; set; }

    public void SetPlayerName(int playerId, string name)
    {
        _names[playerId] = name;
    }

    public string GetPlayerName(int slot)
    {
        return _names[Actors.GetActorId(TargetType.Player, slot)];
    }

    /// <summary>
    /// How a player is named in the battle's telemetry: its name, or its number for a player without one.
    /// </summary>
    public string GetPlayerId(int playerId)
    {
        string name;
        return _names.TryGetValue(playerId, out name) ? name : playerId.ToString();
    }
}
