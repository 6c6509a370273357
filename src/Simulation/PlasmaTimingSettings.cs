namespace Simulation
{
    /// <summary>
    /// The plasma cannons' timing as FireTimingData publishes it: the time between the launchers of
    /// one salvo (flam), the wait after a salvo by how many launchers fire in it (the first entry
    /// for one, the last for that many and more), and the zoomed field of view.
    /// </summary>
    internal static class PlasmaTimingSettings
    {
        private static float[] _firePeriod = { 0f };

        public static float zoomedFoV;

        public static float FlamFirePeriod { get; private set; }

        public static void SetFlamFirePeriod(float period)
        {
            FlamFirePeriod = period;
        }

        public static void SetFirePeriod(float[] periods)
        {
            _firePeriod = periods;
        }

        public static float GetFirePeriod(int launchers)
        {
            return _firePeriod[UnityEngine.Mathf.Clamp(launchers, 1, _firePeriod.Length) - 1];
        }
    }
}
