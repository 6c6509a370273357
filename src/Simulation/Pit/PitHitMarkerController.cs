using System;

namespace Simulation.Pit
{
    /// <summary>
    /// The hit markers of Pit battles.
    /// </summary>
    internal abstract class PitHitMarkerController : IBuffListener
    {
        public abstract void AddListener(Action<int, bool> listener);

        public abstract void RemoveListener(Action<int, bool> listener);
    }
}
