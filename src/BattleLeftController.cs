/// <summary>
/// The events of a player leaving a Normal, Ranked or Classic battle.
/// </summary>
internal abstract class BattleLeftController : IGameEventsSource
{
    public abstract void OnDatabaseNukedEvent(System.Action listener);
    public abstract void StopListeningToDatabaseNukedEvent(System.Action listener);
    public abstract int GetRoomId();
}
