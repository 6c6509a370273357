using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// A mech leg's IK settings and results: whether IK places the ankle (fully, or lightly), the ground point found and
    /// the floor offset.
    /// </summary>
    [System.Serializable]
    internal sealed class LegIkData
    {
        public bool IkActive;
        public bool LightIk;
        public Vector3 GroundPoint;
        public float FloorOffset;
        public bool ForceDrop;
    }
}
