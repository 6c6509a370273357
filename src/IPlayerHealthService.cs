using System;

/// <summary>
/// The players' health: its changes, told with who caused them, and what is left of it.
/// </summary>
internal interface IPlayerHealthService
{
    void OnPlayerHealthChanged(Action<int, int, int, TargetType> listener);
    void StopListenToPlayerHealthChanged(Action<int, int, int, TargetType> listener);
    float GetPlayerHealthPercentage(TargetType targetType, int playerId);
}
