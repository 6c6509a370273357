// Stand-in for the Unity engine's WheelCollider: a wheel on a spring under its body. Each physics step it casts down its
// suspension onto the ground and the scene's colliders; in contact, the spring and damper hold the body up, the motor and
// brake torques turn the wheel, and the friction curves turn the wheel's slip into forces on the body. rpm follows the
// wheel's spin.
namespace UnityEngine
{
    public sealed class WheelCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float mass = 20f;
        public float wheelDampingRate = 0.25f;
        public float suspensionDistance = 0.3f;
        public JointSpring suspensionSpring = new JointSpring { spring = 35000f, damper = 4500f, targetPosition = 0.5f };
        public WheelFrictionCurve forwardFriction = new WheelFrictionCurve { extremumSlip = 1f, extremumValue = 20000f, asymptoteSlip = 2f, asymptoteValue = 10000f, stiffness = 1f };
        public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { extremumSlip = 1f, extremumValue = 20000f, asymptoteSlip = 2f, asymptoteValue = 10000f, stiffness = 1f };
        public float motorTorque;
        public float brakeTorque;
        public float steerAngle;

        float _spin;
        bool _grounded;
        WheelHit _hit;

        // Revolutions a minute.
        public float rpm
        {
            get { return _spin * 60f / (2f * Mathf.PI); }
        }

        public bool isGrounded
        {
            get { return _grounded; }
        }

        public bool GetGroundHit(out WheelHit hit)
        {
            hit = _hit;
            return _grounded;
        }

        // The step of every enabled wheel under the body; the wheels share the body between them when they limit their grip.
        internal static void StepWheels(Rigidbody body, float deltaTime)
        {
            var wheels = body.GetComponentsInChildren<WheelCollider>();
            foreach (WheelCollider wheel in wheels)
            {
                if (wheel.enabled && wheel.attachedRigidbody == body)
                {
                    wheel.Step(body, wheels.Length, deltaTime);
                }
            }
        }

        void Step(Rigidbody body, int wheelCount, float deltaTime)
        {
            float inertia = 0.5f * mass * radius * radius;
            _spin += motorTorque / inertia * deltaTime;
            float braking = (brakeTorque + wheelDampingRate) / inertia * deltaTime;
            _spin = Mathf.Abs(_spin) <= braking ? 0f : _spin - Mathf.Sign(_spin) * braking;
            Vector3 up = transform.up;
            RaycastHit ground;
            _grounded = Physics.Cast(transform.TransformPoint(center), -up, out ground, suspensionDistance + radius, ~0, body);
            _hit = default(WheelHit);
            if (!_grounded)
            {
                return;
            }
            // The spring pushes toward its rest length (targetPosition 1 is fully extended, 0 fully compressed), the damper
            // against the speed of compression, never more than stops it in the step.
            Vector3 pointSpeed = body.GetPointVelocity(ground.point);
            float travel = Mathf.Max(ground.distance - radius, 0f);
            float rising = Vector3.Dot(pointSpeed, up);
            float stop = Mathf.Abs(rising) / (body.InverseMassAlong(ground.point, up) * wheelCount * deltaTime);
            float support = suspensionSpring.spring * (suspensionDistance * suspensionSpring.targetPosition - travel) - Mathf.Clamp(suspensionSpring.damper * rising, -stop, stop);
            support = Mathf.Max(support, 0f);

            Vector3 forward = Vector3.ProjectOnPlane(Quaternion.AngleAxis(steerAngle, up) * transform.forward, ground.normal).normalized;
            Vector3 sideways = Vector3.Cross(ground.normal, forward);
            float forwardSpeed = Vector3.Dot(pointSpeed, forward);
            float sidewaysSpeed = Vector3.Dot(pointSpeed, sideways);
            // The tyre's grip pulls the wheel's rim speed and the ground's speed together, but never past each other in a step.
            float slip = _spin * radius - forwardSpeed;
            float grip = Mathf.Sign(slip) * forwardFriction.Evaluate(slip);
            float slipPerNewton = (radius * radius / inertia + body.InverseMassAlong(ground.point, forward) * wheelCount) * deltaTime;
            if (Mathf.Abs(grip * slipPerNewton) > Mathf.Abs(slip))
            {
                grip = slip / slipPerNewton;
            }
            _spin -= grip * radius / inertia * deltaTime;
            float sideGrip = -Mathf.Sign(sidewaysSpeed) * Mathf.Min(sidewaysFriction.Evaluate(sidewaysSpeed),
                Mathf.Abs(sidewaysSpeed) / (body.InverseMassAlong(ground.point, sideways) * wheelCount * deltaTime));
            body.AddForceAtPosition(up * support + forward * grip + sideways * sideGrip, ground.point);
            _hit = new WheelHit
            {
                point = ground.point,
                normal = ground.normal,
                collider = ground.collider,
                force = support,
                forwardDir = forward,
                sidewaysDir = sideways,
                forwardSlip = slip,
                sidewaysSlip = sidewaysSpeed,
            };
        }
    }

    public struct WheelHit
    {
        public Vector3 point;
        public Vector3 normal;
        public Vector3 forwardDir;
        public Vector3 sidewaysDir;
        public float force;
        public float forwardSlip;
        public float sidewaysSlip;
        public Collider collider;
    }

    // The grip for a slip: rising to extremumValue at extremumSlip, then to asymptoteValue at asymptoteSlip and level beyond,
    // scaled by stiffness.
    public struct WheelFrictionCurve
    {
        public float extremumSlip;
        public float extremumValue;
        public float asymptoteSlip;
        public float asymptoteValue;
        public float stiffness;

        internal float Evaluate(float slip)
        {
            slip = Mathf.Abs(slip);
            float value;
            if (slip < extremumSlip)
            {
                value = extremumValue * slip / extremumSlip;
            }
            else if (slip < asymptoteSlip)
            {
                value = Mathf.Lerp(extremumValue, asymptoteValue, (slip - extremumSlip) / (asymptoteSlip - extremumSlip));
            }
            else
            {
                value = asymptoteValue;
            }
            return value * stiffness;
        }
    }

    public struct JointSpring
    {
        public float spring;
        public float damper;
        public float targetPosition;
    }
}
