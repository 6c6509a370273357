/// <summary>
/// The events of players attacking each other.
/// </summary>
internal interface IPlayerAttackEvents
{
    void OnPlayerKilled(System.Action<int, int> listener);
    void StopListenToPlayerKilled(System.Action<int, int> listener);
}
