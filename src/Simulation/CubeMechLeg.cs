using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// A mech leg cube: its tuning, its foot transforms and colliders, and the state the leg controller and the gait keep
    /// for it. The leg hangs down the cube's own -up; its foot is moved by the gait.
    /// </summary>
    internal sealed class CubeMechLeg : MonoBehaviour
    {
        public MechLegMovementData legMovement = new MechLegMovementData();
        public MechLegEffects legEffects = new MechLegEffects();
        public LegIkData ikData = new LegIkData();

        /// <summary>
        /// The ankle, placed on the floor under the hip; the foot's IK target, which the gait moves; the foot's model.
        /// </summary>
        public Transform footTransform;
        public Transform footIKTransform;
        public Transform actualFootTransform;
        public SphereCollider[] FootColliders;

        /// <summary>
        /// The leg's colliders: 0 while it stands, 1 while it is off the ground, 2 while the alignment rectifier runs.
        /// footDisabled is the foot's last shown state.
        /// </summary>
        public Collider[] legColliders;
        public bool footDisabled;

        public AnimationCurve footMovementCurve;
        public AnimationCurve footHeightCurve;
        public float maxLegLength = 2f;
        public float validLegRadius = 1f;
        public float percentageOfStrideLength = 1f;
        public float percentageOfForwardStride = 1f;
        public float animationTimeFastStep = 0.2f;
        public float animationHeight = 0.3f;
        public float startOfDropTime = 0.5f;
        public float supportRadius = 1f;
        public int tier = 1;

        [System.NonSerialized]
        public Vector3 updatedForcePoint;

        private LegState _legState;
        private LegStepState _stepState;
        private MechLegMotionValues _movement;
        private Vector3 _restFoot;
        private bool _wasJumping;

        private void Awake()
        {
            _legState = new LegState(MountFace(transform.localRotation * Vector3.down));
            _stepState = new LegStepState();
            _movement = new MechLegMotionValues(this);
            _restFoot = transform.InverseTransformPoint(footIKTransform.position);
        }

        /// <summary>
        /// The face of the cube the leg reaches out of, in the robot's space.
        /// </summary>
        private static CubeFace MountFace(Vector3 reach)
        {
            Vector3 abs = new Vector3(Mathf.Abs(reach.x), Mathf.Abs(reach.y), Mathf.Abs(reach.z));
            if (abs.y >= abs.x && abs.y >= abs.z)
            {
                return reach.y < 0f ? CubeFace.Down : CubeFace.Up;
            }
            if (abs.x >= abs.z)
            {
                return reach.x > 0f ? CubeFace.Right : CubeFace.Left;
            }
            return reach.z > 0f ? CubeFace.Front : CubeFace.Back;
        }

        public LegState GetLegState()
        {
            return _legState;
        }

        public LegStepState GetStepState()
        {
            return _stepState;
        }

        public MechLegMotionValues GetMovement()
        {
            return _movement;
        }

        public LegIkData GetIkData()
        {
            return ikData;
        }

        public bool IsIkLeg()
        {
            return ikData.IkActive;
        }

        /// <summary>
        /// Once a step: a leg is planted while its foot touches the ground between steps, and a leg that stops jumping
        /// has landed.
        /// </summary>
        public void UpdatePlanted()
        {
            _legState.Planted = _legState.HasLanded() && !_stepState.isLifting;
            if (_wasJumping && !_legState.isJumping)
            {
                _stepState.landingEffectPending = true;
            }
            _wasJumping = _legState.isJumping;
        }

        public Vector3 GetLegPosition()
        {
            return transform.position;
        }

        public Vector3 GetRootPosition()
        {
            return transform.position;
        }

        public Vector3 GetLegDirection()
        {
            return -transform.up;
        }

        public Vector3 GetUpAxis()
        {
            return transform.up;
        }

        public Vector3 GetDownAxis()
        {
            return -transform.up;
        }

        /// <summary>
        /// The leg's own forward and right run along the robot's right and back.
        /// </summary>
        public Vector3 GetLegForward()
        {
            return transform.right;
        }

        public Vector3 GetLegRight()
        {
            return -transform.forward;
        }

        public Vector3 GetLegBack()
        {
            return -transform.right;
        }

        public Vector3 GetLegLeft()
        {
            return transform.forward;
        }

        public Vector3 GetFootPosition()
        {
            return footIKTransform.position;
        }

        public void SetFootPosition(Vector3 footPosition)
        {
            footIKTransform.position = footPosition;
        }

        /// <summary>
        /// Turns the foot to face the direction.
        /// </summary>
        public void SetFootFacing(Vector3 facing)
        {
            if (facing.sqrMagnitude > 0f)
            {
                footIKTransform.rotation = Quaternion.LookRotation(facing, transform.up);
            }
        }

        public void SetAnklePosition(Vector3 anklePosition)
        {
            footTransform.position = anklePosition;
        }

        /// <summary>
        /// The foot's pose while jumping: where the cube holds it at rest.
        /// </summary>
        public Vector3 GetJumpFootPosition()
        {
            return transform.TransformPoint(_restFoot);
        }

        /// <summary>
        /// The foot's pose while falling: the leg reaching its full length.
        /// </summary>
        public Vector3 GetFallFootPosition()
        {
            return GetLegPosition() + GetLegDirection() * maxLegLength;
        }

        public Collider GetFootCollider()
        {
            return FootColliders[0];
        }

        /// <summary>
        /// Whether the leg cube is switched off.
        /// </summary>
        public bool IsSwitchedOff()
        {
            return !gameObject.activeSelf;
        }
    }
}
