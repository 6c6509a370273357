namespace Simulation
{
    /// <summary>
    /// The rail guns' timing as FireTimingData publishes it: by how many rails a group holds (the
    /// first entry for one, the last for that many and more) the time between two rail shots and
    /// how long a rail reloads after its shot; the delay before the first shot once fire is held,
    /// and the zoomed field of view.
    /// </summary>
    internal static class RailTimingSettings
    {
        private static float[] _firePeriod = { 0f };
        private static float[] _reloadDuration = { 0f };

        public static float zoomedFoV;

        public static float FireDelay { get; private set; }

        public static void SetFirePeriod(float[] periods)
        {
            _firePeriod = periods;
        }

        public static void SetReloadDuration(float[] durations)
        {
            _reloadDuration = durations;
        }

        public static void SetFireDelay(float delay)
        {
            FireDelay = delay;
        }

        public static float GetFirePeriod(int rails)
        {
            return _firePeriod[UnityEngine.Mathf.Clamp(rails, 1, _firePeriod.Length) - 1];
        }

        public static float GetReloadDuration(int rails)
        {
            return _reloadDuration[UnityEngine.Mathf.Clamp(rails, 1, _reloadDuration.Length) - 1];
        }
    }
}
