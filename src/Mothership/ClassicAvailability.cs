namespace Mothership
{
    /// <summary>
    /// Whether the classic mode can be chosen, or why it is locked. It is open until the garage's robot
    /// says otherwise.
    /// </summary>
    internal sealed class ClassicAvailability
    {
        private GameModeAvailabilityState _state = GameModeAvailabilityState.Enabled;

        public GameModeAvailabilityState GetCurrentGameMode()
        {
            return _state;
        }
    }
}
