using System.Collections.Generic;

/// <summary>
/// The state of the match's targets: the local player's id (ivx), which targets are registered
/// and which are destroyed. The team bases are the registered fusion towers. The local player may
/// act (ivy) once registered and while not destroyed. A registered player is connected; iwb tells
/// whether a target is the local player.
/// </summary>
internal sealed class BaseStatus : IPlayerValidator
{
    private readonly HashSet<(TargetType, int)> _registered = new HashSet<(TargetType, int)>();
    private readonly HashSet<(TargetType, int)> _destroyed = new HashSet<(TargetType, int)>();
    private int _localPlayerId;

    public void SetLocalPlayerId(int playerId)
    {
        _localPlayerId = playerId;
    }

    public int ivx()
    {
        return _localPlayerId;
    }

    public bool ivy()
    {
        return _registered.Contains((TargetType.Player, _localPlayerId)) && !IsDestroyed(TargetType.Player, _localPlayerId);
    }

    public void jpu(TargetType targetType, int actorId)
    {
        _registered.Add((targetType, actorId));
    }

    public bool IsIgnored(TargetType targetType, int actorId)
    {
        return !_registered.Contains((targetType, actorId));
    }

    public bool IsDestroyed(TargetType targetType, int actorId)
    {
        return _destroyed.Contains((targetType, actorId));
    }

    public bool iwb(TargetType targetType, int actorId)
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
}
