using System;
using Svelto.DataStructures;

/// <summary>
/// The battle's events: hits on targets, and players whose inventory is to be filled as they
/// spawn.
/// </summary>
internal sealed class EventBus
{
    private Action<int, int, FasterList<BuffEntity>> _onHit;
    private Action<int> _onPlayerSpawned;

    public void AddHitListener(Action<int, int, FasterList<BuffEntity>> listener)
    {
        _onHit += listener;
    }

    public void RemoveHitListener(Action<int, int, FasterList<BuffEntity>> listener)
    {
        _onHit -= listener;
    }

    public void AddPlayerSpawnedListener(Action<int> listener)
    {
        _onPlayerSpawned += listener;
    }

    public void rva(int playerId)
    {
        if (_onPlayerSpawned != null)
        {
            _onPlayerSpawned(playerId);
        }
    }
}
