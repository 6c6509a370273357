using System;
using Svelto.DataStructures;

/// <summary>
/// The battle's events: hits on targets (the target type, its index and the cubes hit), the damage
/// another player's cubes (by sender and player id) or the local player's cubes received, players
/// whose inventory is to be filled as they spawn, the local player's robot destroyed (AddPlayerDestroyedListener), any
/// machine destroyed with who destroyed it (AddMachineDestroyedListener), players who disconnected, and the listeners of entities registered.
/// </summary>
internal sealed class EventBus : ICharacterEventsSource
{
    private Action<int, int, FasterList<BuffEntity>> _onHit;
    private Action<int> _onPlayerSpawned;
    private Action _onPlayerDestroyed = delegate { };
    private Action<int, int> _onMachineDestroyed = delegate { };
    private Action<int> _onPlayerDisconnected = delegate { };
    private Action<int, int, FasterList<BuffEntity>, bool> _onPlayerReceivedDamage = delegate { };
    private Action<int, FasterList<BuffEntity>, bool> _onCubesDamaged = delegate { };
    private Action<IEntityEvent> _onEntityRegistered = delegate { };

    public void OnEntityRegistered(Action<IEntityEvent> listener)
    {
        _onEntityRegistered += listener;
    }

    public void StopListenToEntityRegistered(Action<IEntityEvent> listener)
    {
        _onEntityRegistered -= listener;
    }

    public void OnPlayerReceivedDamage(Action<int, int, FasterList<BuffEntity>, bool> listener)
    {
        _onPlayerReceivedDamage += listener;
    }

    public void OnCubesDamaged(Action<int, FasterList<BuffEntity>, bool> listener)
    {
        _onCubesDamaged += listener;
    }

    public void PlayerReceivedDamage(int senderId, int playerId, FasterList<BuffEntity> cubes, bool ignoreShield)
    {
        _onPlayerReceivedDamage(senderId, playerId, cubes, ignoreShield);
    }

    public void CubesDamaged(int senderId, FasterList<BuffEntity> cubes, bool ignoreShield)
    {
        _onCubesDamaged(senderId, cubes, ignoreShield);
    }

    public void AddHitListener(Action<int, int, FasterList<BuffEntity>> listener)
    {
        _onHit += listener;
    }

    public void RemoveHitListener(Action<int, int, FasterList<BuffEntity>> listener)
    {
        _onHit -= listener;
    }

    public void Hit(int targetType, int index, FasterList<BuffEntity> cubes)
    {
        if (_onHit != null)
        {
            _onHit(targetType, index, cubes);
        }
    }

    public void AddPlayerSpawnedListener(Action<int> listener)
    {
        _onPlayerSpawned += listener;
    }

    public void AddPlayerDestroyedListener(Action listener)
    {
        _onPlayerDestroyed += listener;
    }

    public void RemovePlayerDestroyedListener(Action listener)
    {
        _onPlayerDestroyed -= listener;
    }

    public void PlayerDestroyed()
    {
        _onPlayerDestroyed();
    }

    public void AddMachineDestroyedListener(Action<int, int> listener)
    {
        _onMachineDestroyed += listener;
    }

    public void RemoveMachineDestroyedListener(Action<int, int> listener)
    {
        _onMachineDestroyed -= listener;
    }

    public void MachineDestroyed(int victimId, int shooterId)
    {
        _onMachineDestroyed(victimId, shooterId);
    }

    public void AddPlayerDisconnectedListener(Action<int> listener)
    {
        _onPlayerDisconnected += listener;
    }

    public void RemovePlayerDisconnectedListener(Action<int> listener)
    {
        _onPlayerDisconnected -= listener;
    }

    public void PlayerDisconnected(int playerId)
    {
        _onPlayerDisconnected(playerId);
    }

    public void PlayerSpawned(int playerId)
    {
        if (_onPlayerSpawned != null)
        {
            _onPlayerSpawned(playerId);
        }
    }
}
