using System;

/// <summary>
/// The player's level, and who hears when it is loaded or changes.
/// </summary>
internal interface IPlayerLevel
{
    uint GetPlayerLevel();

    void OnPlayerLevelChanged(Action<uint> listener);
}
