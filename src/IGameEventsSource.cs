/// <summary>
/// The game's events of a battle.
/// </summary>
internal interface IGameEventsSource
{
    void OnDatabaseNukedEvent(System.Action listener);
    void StopListeningToDatabaseNukedEvent(System.Action listener);
    int GetRoomId();
}
