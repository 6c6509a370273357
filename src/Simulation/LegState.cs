using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// What a mech leg knows about its ground and motion. fra is the leg's share of the robot's mass, frc the height the
    /// leg holds, frk the point a stopped leg holds to, frs whether it crouches and fqz whether it was set up; fsg asks
    /// the gait for a step out of turn.
    /// </summary>
    internal sealed class LegState
    {
        public bool fqz;
        public float fra;
        public Vector3 AnklePosition;
        public float frc;
        public Vector3 Velocity;
        public float Speed;
        public Vector3 PreviousPosition;
        public bool isJumping;
        public bool isIdle;
        public Vector3 frk;
        public Vector3 GroundNormal;
        public Vector3 HitNormal;
        public float DistanceToGround;
        public bool Planted;
        public bool Sliding;
        public bool OnSlope;
        public bool frs;
        public bool StrideLocked;
        public bool OnGround;
        public bool SlideReversed;
        public bool AnkleFound;
        public bool isBraking;
        public Vector3 PlantPoint;
        public Vector3 SlideDirection;

        private readonly CubeFace _face;
        private bool _contact;
        private bool _supported;
        private bool _stepOutOfTurn;

        public LegState(CubeFace face)
        {
            _face = face;
        }

        /// <summary>
        /// The face of its cube the leg is mounted on.
        /// </summary>
        public CubeFace fsc()
        {
            return _face;
        }

        public bool HasLanded()
        {
            return _contact;
        }

        public void SetContact(bool contact)
        {
            _contact = contact;
        }

        public bool IsSupported()
        {
            return _supported;
        }

        public void SetSupported(bool supported)
        {
            _supported = supported;
        }

        public bool fsg()
        {
            return _stepOutOfTurn;
        }

        public void fsh(bool stepOutOfTurn)
        {
            _stepOutOfTurn = stepOutOfTurn;
        }

        /// <summary>
        /// Ready to jump: standing on supporting ground.
        /// </summary>
        public bool fsi()
        {
            return _contact && _supported;
        }
    }
}
