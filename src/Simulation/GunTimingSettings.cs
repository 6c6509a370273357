namespace Simulation
{
    /// <summary>
    /// The laser cannons' timing as FireTimingData publishes it: the time between two shots of a
    /// group, by how many lasers it holds (the first entry for one, the last for that many and
    /// more), and the zoomed field of view.
    /// </summary>
    internal static class GunTimingSettings
    {
        private static float[] _firePeriod = { 0f };

        public static float zoomedFoV;

        public static void SetFirePeriod(float[] periods)
        {
            _firePeriod = periods;
        }

        public static float GetFirePeriod(int guns)
        {
            return _firePeriod[UnityEngine.Mathf.Clamp(guns, 1, _firePeriod.Length) - 1];
        }
    }
}
