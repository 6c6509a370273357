using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// A leg cube: its light and heavy tuning, and what it finds under itself each update. The leg reaches down the cube's -up.
    /// </summary>
    internal sealed class CubeLeg : MonoBehaviour
    {
        public LegMovementData lightLegMovement = new LegMovementData();
        public LegMovementData heavyLegMovement = new LegMovementData();
        public float lightLegMass = 50f;
        public float heavyLegMass = 150f;
        public float maxLegLength = 2f;

        /// <summary>
        /// Set by RefreshState: whether the leg reaches the ground, how far down it is, and how fast the leg moves.
        /// </summary>
        public bool grounded;
        public float distanceToGround;
        public Vector3 velocity;

        private readonly MassInfo _massInfo = new MassInfo();
        private LegMovementBlend _movement;

        public GameObject legObject
        {
            get { return gameObject; }
        }

        /// <summary>
        /// The share of the robot's mass this leg carries.
        /// </summary>
        public MassInfo GetMassInfo()
        {
            return _massInfo;
        }

        public LegMovementBlend GetMovement()
        {
            return _movement ?? (_movement = new LegMovementBlend(this));
        }

        public bool IsSuspended()
        {
            return !gameObject.activeSelf;
        }

        public void RefreshState()
        {
            Rigidbody body = GetComponentInParent<Rigidbody>();
            _massInfo.mass = body.mass / body.GetComponentsInChildren<CubeLeg>().Length;
            velocity = body.GetPointVelocity(transform.position);
            RaycastHit hit;
            grounded = Physics.Raycast(transform.position, -transform.up, out hit, maxLegLength, PhysicsLayers.LegGroundMask);
            distanceToGround = grounded ? hit.distance : maxLegLength;
        }
    }
}
