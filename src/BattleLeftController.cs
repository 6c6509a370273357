/// <summary>
/// The events of a player leaving a Normal, Ranked or Classic battle: each battle posts its game
/// events to a room of its own, numbered from 1, until the store tells it was destroyed.
/// </summary>
internal class BattleLeftController : IGameEventsSource
{
    private static int _rooms;
    private readonly int _roomId = ++_rooms;
    private System.Action _onDatabaseNuked = delegate { };

    public void OnDatabaseNukedEvent(System.Action listener)
    {
        _onDatabaseNuked += listener;
    }

    public void StopListeningToDatabaseNukedEvent(System.Action listener)
    {
        _onDatabaseNuked -= listener;
    }

    public int GetRoomId()
    {
        return _roomId;
    }
}
