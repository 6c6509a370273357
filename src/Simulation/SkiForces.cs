/*
 * Serializable tuning for one ski mass profile: drag at the stopped, intended and full speed
 * points, the two speed thresholds, and friction per unit of mass.
 */
using System;

namespace Simulation
{
    [Serializable]
    public sealed class SkiForces
    {
        public Speed stopped;
        public Speed intended;
        public Speed full;

		public float forwardFrictionPerMass = 0.1f;
		public float sidewaysFrictionPerMass = 1.0f;

        public float intendedSpeed = 8f;
        public float fullSpeed = 10f;
    }
}
