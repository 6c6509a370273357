using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// What a mech leg knows about its ground and motion. MassShare is the leg's share of the robot's mass, IdealHeight the
    /// height the leg holds, StoppedPosition the point a stopped leg holds to, Crouching whether it crouches and IsSetUp
    /// whether it was set up; WantsStepOutOfTurn asks the gait for a step out of turn.
    /// </summary>
    internal sealed class LegState
    {
        public bool IsSetUp;
        public float MassShare;
        public Vector3 AnklePosition;
        public float IdealHeight;
        public Vector3 Velocity;
        public float Speed;
        public Vector3 PreviousPosition;
        public bool isJumping;
        public bool isIdle;
        public Vector3 StoppedPosition;
        public Vector3 GroundNormal;
        public Vector3 HitNormal;
        public float DistanceToGround;
        public bool Planted;
        public bool Sliding;
        public bool OnSlope;
        public bool Crouching;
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
        public CubeFace GetFace()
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

        public bool WantsStepOutOfTurn()
        {
            return _stepOutOfTurn;
        }

        public void SetStepOutOfTurn(bool stepOutOfTurn)
        {
            _stepOutOfTurn = stepOutOfTurn;
        }

        /// <summary>
        /// Ready to jump: standing on supporting ground.
        /// </summary>
        public bool IsReadyToJump()
        {
            return _contact && _supported;
        }
    }
}
