namespace Simulation.Pit
{
    /// <summary>
    /// The events of a player leaving a Pit battle.
    /// </summary>
    internal abstract class PitBattleLeftController : IGameEventsSource
    {
        public abstract void OnDatabaseNukedEvent(System.Action listener);
        public abstract void StopListeningToDatabaseNukedEvent(System.Action listener);
        public abstract int GetRoomId();
    }
}
