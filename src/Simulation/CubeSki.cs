/*
 * Keeps the per-ski SkiState and an activation flag for other simulation code, and prepares the
 * ski's wheel collider when it is activated. SetWheelColliderInfo stores the collider data.
 * WheelColliderActivated later copies that collider into the state, clears its torques, gives it a
 * fixed suspension spring and seeds the state's friction from the friction settings.
 */
namespace Simulation
{
    using UnityEngine;

    /// <summary>
    /// WheelColliderInfo component for skis.
    /// </summary>

    public sealed class CubeSki : MonoBehaviour, IWheelColliderInfo
    {
        public WheelCollider wheelCollider;
        public float maxSteerAngle;
        public float steerDegreesPerSec;
        public float lightMass = 100;
        public float heavyMass = 1000;

        public SkiForces lightForces;
        public SkiForces heavyForces;

        public TankTrackFriction friction;

        /// <summary>
        /// Set by SetWheelColliderInfo and read by WheelColliderActivated, so that call must come
        /// first.
        /// </summary>
        WheelColliderData myWheelColliderData;

        Transform _cachedTransform;
        
        SkiState _skiState;

        bool activated;

        public Transform CachedTransform
        {
            get
            {
                return _cachedTransform;
            }
        }

        internal SkiState GetSkiState()
        {
            return _skiState;
        }

        internal bool IsActivated()
        {
            return activated;
        }

        internal void SetActivated(bool value)
        {
            activated = value;
        }

        void IWheelColliderInfo.SetWheelColliderInfo(WheelColliderData wheelColliderData)
        {
            myWheelColliderData = wheelColliderData;
        }

        void IWheelColliderInfo.WheelColliderActivated()
        {
            GetSkiState().wheelCollider = myWheelColliderData.wheelCollider;

            // Zero torques leave the ski with no drive or braking. The spring's target of 0.5
            // rests the wheel at the middle of its suspension travel.
            GetSkiState().wheelCollider.brakeTorque = 0;
            GetSkiState().wheelCollider.motorTorque = 0;
            GetSkiState().wheelCollider.suspensionSpring = new JointSpring
            {
                spring = 1000,
                damper = 100,
                targetPosition = 0.5f
            };

            // A roughness of 1 and a multiplier of 0 give the baseline curves that the state
            // receives as its starting friction.
            var defaultForwardFriction = friction.GetForwardWheelFrictionCurve(1, 0);
            var defaultSideFriction = friction.GetSidewaysWheelFrictionCurve(1, 0);
            
            GetSkiState().initialiseSkiFriction(defaultForwardFriction, defaultSideFriction);
        }

        private void Awake()
        {
            _skiState = new SkiState();
            _cachedTransform = GetComponent<Transform>();
        }
    }
}
