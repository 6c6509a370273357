namespace Simulation
{
    /// <summary>
    /// The weapons' accuracy timing as FireTimingData publishes it: how long after a shot accuracy
    /// does not recover, and how long it takes to decay.
    /// </summary>
    internal static class AccuracySettings
    {
        public static float nonRecoverTime;

        public static float decayTime;
    }
}
