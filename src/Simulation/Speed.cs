/*
 * Serializable holder for one drag value, used by SkiForces at its stopped, intended and full
 * speed points.
 */
using System;

namespace Simulation
{
    [Serializable]
	public sealed class Speed
	{
        public float drag;
    }
}
