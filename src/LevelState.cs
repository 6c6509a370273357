using System;

/// <summary>
/// The level's state: it passes the local player's spawn on to its listeners and counts the
/// spawns so far.
/// </summary>
internal sealed class LevelState : ILevelState
{
    private Action<int> _onSpawned;
    private int _spawns;

    public void AddSpawnListener(Action<int> listener)
    {
        _onSpawned += listener;
    }

    public void PlayerSpawned()
    {
        _spawns++;
        if (_onSpawned != null)
        {
            _onSpawned(_spawns);
        }
    }
}
