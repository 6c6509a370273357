/*
 * Holds the tuning values for a rotor part and a per-instance RotorState, which other code reaches
 * through GetRotorState. Awake creates that state and caches the transform. Start registers with
 * the injected VisibilityRegistry, sets up the graphics, derives the drag slope and records the
 * default speed limits. LevelUp rescales those limits from the recorded defaults, and OnEnable and
 * OnDisable keep the registry membership in step with the component being active.
 */
namespace Simulation
{
    using Svelto.IoC;
    using System;
    using UnityEngine;

    public class CubeRotor : MonoBehaviour, IOverclockerLeveling, IVisibilityTracker
    {
        /// <summary>
        /// True only while RegisterSelf has accepted this instance. It stops repeated Start or
        /// OnEnable calls from registering twice and lets UnregisterToEventStream skip a removal
        /// that never happened.
        /// </summary>
        private bool ObjectRegisteredInEventStream;
        public Transform tiltPivot;
        public Transform spinningPivot;
        public DiminishingReturnsScalar rotorRadiusExpansion;
        public float rotorRadius = 1f;
        public float zeroTiltRadius = 0.2f;
        public float ceilingHeightModifier = 1f;
        public float maxCarryingMass = 10f;
        public float heightAcceleration = 1f;
        public float heightMaxChangeSpeed = 1f;
        public float strafeAcceleration = 1f;
        public float strafeMaxSpeed = 1f;
        public float turnAcceleration = 90f;
        public float turnMaxRate = 90f;
        public float turnTangentalAcceleration = 1f;
        public float turnTangentalMaxSpeed = 10f;
        public float levelAcceleration = 90f;
        public float levelMaxRate = 90f;
        public float driftAcceleration = 1f;
        public float driveMaxSpeed = 1f;
        public float driftMaxSpeedAngle = 30f;
        public float tiltDegrees = 15f;
        public float movementTilt = 15f;
        public float bankTilt = 30f;
        public float forcePointScale = 1f;
        public float fullHoverAngle = 45f;
        public float minHoverAngle = 90f;
        public float minHoverRatio = 0.5f;
        public float maxVelocity = 10f;
        public float forceMagnitude = 1f;
        public AnimationCurve dragCurve;
        /// <summary>
        /// Set in Start from the drag curve and not serialized, so any value entered in the
        /// inspector is overwritten.
        /// </summary>
        [NonSerialized]
        public float dragCurveSlope;
        public float dragStartSpeed = 10f;
        public float dragCurveSpan = 10f;
        public float dragCurveForce = 1000f;
        public int audioLevel;
        public DiminishingReturnsScalar hoverDiminishingReturns;
        public DiminishingReturnsScalar propDiminishingReturns;
        public RotorGraphics graphics;
        /// <summary>
        /// Speed limits as they were before any LevelUp, captured in Start so each level-up
        /// multiplies these base values rather than the previous result.
        /// </summary>
        private float defaultStrafeMaxSpeed;
        private float defaultDriveMaxSpeed;
        private float defaultHeightMaxChangeSpeed;
        private float defaultDragStartSpeed;
        private VisibilityRegistry _visibilityRegistry;
        private RotorState _rotorState;
        private Transform _cachedTransform;
        public bool isHidden { get; set; }

        private void Awake()
        {
            _cachedTransform = GetComponent<Transform>();
            _rotorState = new RotorState();
        }

        void Start()
        {
            // Unity runs OnEnable before Start, so this call retries if Registry was still null
            // then. The flag prevents a second registration if OnEnable already succeeded.
            RegisterToEventStream();

            graphics.InitialiseRotorGraphics(CachedTransform);

            // Uses the incoming tangent of the curve's last key as the slope, and an empty curve
            // falls back to a slope of 1.
            if (dragCurve.keys.Length > 0)
            {
                dragCurveSlope = dragCurve.keys[dragCurve.keys.Length - 1].inTangent;
            }
            else
            {
                dragCurveSlope = 1f;
            }

            defaultStrafeMaxSpeed = strafeMaxSpeed;
            defaultDriveMaxSpeed = driveMaxSpeed;
            defaultHeightMaxChangeSpeed = heightMaxChangeSpeed;
            defaultDragStartSpeed = dragStartSpeed;
        }

        public void LevelUp (OverclockerLevelData data)
        {
            // Each limit is its recorded default times the multiplier, so a default of 5 with
            // rotorTopSpeed 1.2 gives 6 however often this runs. Before Start the defaults are
            // still 0, so the limits would become 0.
            strafeMaxSpeed = defaultStrafeMaxSpeed * data.rotorTopSpeed;
            driveMaxSpeed = defaultDriveMaxSpeed * data.rotorTopSpeed;
            heightMaxChangeSpeed = defaultHeightMaxChangeSpeed * data.rotorTopSpeed;
            dragStartSpeed = defaultDragStartSpeed * data.rotorTopSpeed;
        }

        private void OnEnable()
        {
            RegisterToEventStream();
        }

        private void OnDisable()
        {
            UnregisterToEventStream();
        }

        private void RegisterToEventStream()
        {
            if (Registry != null && !ObjectRegisteredInEventStream)
            {
                // Stores the registry's answer, so a refused registration leaves the flag false
                // and the next OnEnable or Start tries again.
                ObjectRegisteredInEventStream = Registry.RegisterSelf(this);
            }
        }

        private void UnregisterToEventStream()
        {

            if (Registry != null && ObjectRegisteredInEventStream)
            {
                Registry.UnregisterSelf(this);
                // Cleared so that a later OnEnable registers again.
                ObjectRegisteredInEventStream = false;
            }
        }

        public Transform CachedTransform
        {
            get
            {
                return _cachedTransform;
            }
        }

        internal RotorState GetRotorState()
        {
            return _rotorState;
        }

        /// <summary>
        /// Filled by Svelto dependency injection, and the private getter means only this class
        /// reads it.
        /// </summary>
        [Inject]
        internal VisibilityRegistry Registry
        {
            private get { return _visibilityRegistry; }
            set { _visibilityRegistry = value; }
        }
    }
}
