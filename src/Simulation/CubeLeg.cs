using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// A leg cube.
    /// </summary>
    internal abstract class CubeLeg
    {
        public abstract GameObject legObject { get; }

        public abstract LegMovementData lightLegMovement { get; }

        public abstract LegMovementData heavyLegMovement { get; }

        public abstract float lightLegMass { get; }

        public abstract float heavyLegMass { get; }

        public abstract MassInfo GetMassInfo();

        public abstract bool IsSuspended();

        public abstract void RefreshState();

        public abstract void UpdateHeight(float deltaTime);

        public abstract void UpdateMovement(float deltaTime);
    }
}
