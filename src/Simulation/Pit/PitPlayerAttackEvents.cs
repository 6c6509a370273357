namespace Simulation.Pit
{
    /// <summary>
    /// The attack events of Pit battles.
    /// </summary>
    internal abstract class PitPlayerAttackEvents : IPlayerAttackEvents
    {
        public abstract void OnPlayerKilled(System.Action<int, int> listener);
        public abstract void StopListenToPlayerKilled(System.Action<int, int> listener);
    }
}
