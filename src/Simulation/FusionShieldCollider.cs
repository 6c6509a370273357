/*
 * Sphere data that keeps a local centre and a radius squared once at construction. For example,
 * radius 2 is stored as 4.
 */
using UnityEngine;

namespace Simulation
{
	public struct FusionShieldCollider
	{
		public FusionShieldCollider(Vector3 center, float radius)
		{
			this.localCenter = center;
			this.radiusSq = radius * radius;
		}

		public Vector3 localCenter;

		public float radiusSq;
	}
}
