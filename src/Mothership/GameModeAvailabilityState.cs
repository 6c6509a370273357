namespace Mothership
{
    /// <summary>
    /// Whether a battle mode can be chosen, or why it is locked.
    /// </summary>
    public enum GameModeAvailabilityState
    {
        Enabled,
        MegabotNotAllowed,
        MegabotCpuTooLow,
        RankingTooLowLocked
    }
}
