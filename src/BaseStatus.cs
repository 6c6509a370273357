using System.Collections.Generic;
using System.Collections.ObjectModel;

/// <summary>
/// The state of the match's targets: the local player's id (GetLocalPlayerId), which targets are registered
/// and which are destroyed. The team bases are the registered fusion towers. The local player may
/// act (IsLocalPlayerActive) once registered and while not destroyed. A registered player is connected until it
/// leaves; IsLocalPlayer tells whether a target is the local player.
/// </summary>
internal sealed class BaseStatus : IPlayerValidator
{
    private readonly HashSet<(TargetType, int)> _registered = new HashSet<(TargetType, int)>();
    private readonly HashSet<(TargetType, int)> _destroyed = new HashSet<(TargetType, int)>();
    private readonly Dictionary<(TargetType, int), int> _teams = new Dictionary<(TargetType, int), int>();
    private int _localPlayerId;

    public void SetLocalPlayerId(int playerId)
    {
        _localPlayerId = playerId;
    }

    public int GetLocalPlayerId()
    {
        return _localPlayerId;
    }

    public bool IsLocalPlayerActive()
    {
        return _registered.Contains((TargetType.Player, _localPlayerId)) && !IsDestroyed(TargetType.Player, _localPlayerId);
    }

    public void RegisterTarget(TargetType targetType, int actorId)
    {
        _registered.Add((targetType, actorId));
    }

    public void SetDestroyed(TargetType targetType, int actorId)
    {
        _destroyed.Add((targetType, actorId));
    }

    /// <summary>
    /// A player who left the match is no longer connected.
    /// </summary>
    public void SetDisconnected(TargetType targetType, int actorId)
    {
        _registered.Remove((targetType, actorId));
    }

    public bool IsIgnored(TargetType targetType, int actorId)
    {
        return !_registered.Contains((targetType, actorId));
    }

    public bool IsDestroyed(TargetType targetType, int actorId)
    {
        return _destroyed.Contains((targetType, actorId));
    }

    public bool IsLocalPlayer(TargetType targetType, int actorId)
    {
        return targetType == TargetType.Player && actorId == _localPlayerId;
    }

    public bool IsConnected(TargetType targetType, int actorId)
    {
        return _registered.Contains((targetType, actorId));
    }

    public bool IsTeamBase(int index)
    {
        return _registered.Contains((TargetType.FusionTower, index));
    }

    public void SetTeamIndex(TargetType targetType, int actorId, int team)
    {
        _teams[(targetType, actorId)] = team;
    }

    /// <summary>
    /// The target's team; one not given a team is in team 0.
    /// </summary>
    public int GetTeamIndex(TargetType targetType, int actorId)
    {
        int team;
        return _teams.TryGetValue((targetType, actorId), out team) ? team : 0;
    }

    public bool IsAlly(TargetType targetType, int actorId)
    {
        return GetTeamIndex(targetType, actorId) == GetTeamIndex(TargetType.Player, _localPlayerId);
    }

    /// <summary>
    /// Registered and not destroyed.
    /// </summary>
    public bool IsPlayerActive(TargetType targetType, int actorId)
    {
        return _registered.Contains((targetType, actorId)) && !IsDestroyed(targetType, actorId);
    }

    public List<int> GetCurrentlyRunningPlayersList(TargetType targetType)
    {
        var running = new List<int>();
        foreach ((TargetType, int) target in _registered)
        {
            if (target.Item1 == targetType && IsPlayerActive(targetType, target.Item2))
            {
                running.Add(target.Item2);
            }
        }
        return running;
    }

    public ReadOnlyCollection<int> GetCurrentlyActivePlayers(TargetType targetType, int team)
    {
        return GetCurrentlyRunningPlayersList(targetType).FindAll(id => GetTeamIndex(targetType, id) == team).AsReadOnly();
    }
}
