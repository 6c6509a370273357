// Stand-in for the Unity engine's Rigidbody: the body's mass, inertia and motion; the frame loop's physics step integrates its forces and torques,
// its wheels' and the ground's pushes, and gravity for a body that uses it (off unless set, as a prefab's body would set it).
namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        Vector3 _force;
        Vector3 _torque;
        Vector3 _velocityChange;
        Vector3 _spinChange;
        internal bool touchingGround;

        public bool isKinematic;

        public bool useGravity;

        public float mass = 1f;

        public Vector3 velocity;

        public Vector3 angularVelocity;

        // In the body's own space; the engine would work these out from the colliders, here they are set.
        public Vector3 centerOfMass;

        public Vector3 inertiaTensor = Vector3.one;

        public Quaternion inertiaTensorRotation = Quaternion.identity;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        public Vector3 worldCenterOfMass
        {
            get { return transform.TransformPoint(centerOfMass); }
        }

        // Bodies never sleep in this stand-in, so there is nothing to wake.
        public void WakeUp()
        {
        }

        // The force acts in the next physics step; off the centre of mass it also turns the body.
        public void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            _force += force;
            _torque += Vector3.Cross(position - worldCenterOfMass, force);
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: _force += force; break;
                case ForceMode.Acceleration: _velocityChange += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: _velocityChange += force / mass; break;
                default: _velocityChange += force; break;
            }
        }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: _torque += torque; break;
                case ForceMode.Acceleration: _spinChange += torque * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: _spinChange += InverseInertia(torque); break;
                default: _spinChange += torque; break;
            }
        }

        // A torque about the body's own axes.
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            AddTorque(rotation * torque, mode);
        }

        public Vector3 GetPointVelocity(Vector3 worldPoint)
        {
            return velocity + Vector3.Cross(angularVelocity, worldPoint - worldCenterOfMass);
        }

        // Per principal axis of the inertia tensor, the turn a torque (or torque impulse) gives: alpha = torque / I.
        internal Vector3 InverseInertia(Vector3 torque)
        {
            Quaternion axes = rotation * inertiaTensorRotation;
            Vector3 turning = Quaternion.Inverse(axes) * torque;
            for (int i = 0; i < 3; i++)
            {
                turning[i] = inertiaTensor[i] > 0f ? turning[i] / inertiaTensor[i] : 0f;
            }
            return axes * turning;
        }

        // An impulse at a point changes the velocities at once.
        internal void ApplyImpulse(Vector3 impulse, Vector3 point)
        {
            velocity += impulse / mass;
            angularVelocity += InverseInertia(Vector3.Cross(point - worldCenterOfMass, impulse));
        }

        // How much the point's speed along the direction changes for a unit impulse there.
        internal float InverseMassAlong(Vector3 point, Vector3 direction)
        {
            Vector3 arm = point - worldCenterOfMass;
            return 1f / mass + Vector3.Dot(Vector3.Cross(InverseInertia(Vector3.Cross(arm, direction)), arm), direction);
        }

        // One physics step: the wheels push, forces change the velocities (a = F / m plus gravity, and per principal axis of
        // the inertia tensor alpha = torque / I), the ground stops the body sinking, then it moves and turns about its centre of mass.
        internal void Step(float deltaTime)
        {
            if (!isKinematic && gameObject.activeInHierarchy)
            {
                WheelCollider.StepWheels(this, deltaTime);
            }
            Vector3 force = _force;
            Vector3 torque = _torque;
            Vector3 velocityChange = _velocityChange;
            Vector3 spinChange = _spinChange;
            _force = Vector3.zero;
            _torque = Vector3.zero;
            _velocityChange = Vector3.zero;
            _spinChange = Vector3.zero;
            if (isKinematic || !gameObject.activeInHierarchy)
            {
                return;
            }
            velocity += (force / mass + (useGravity ? Physics.gravity : Vector3.zero)) * deltaTime + velocityChange;
            angularVelocity += InverseInertia(torque) * deltaTime + spinChange;
            Physics.ResolveGroundContact(this);
            Vector3 centre = worldCenterOfMass + velocity * deltaTime;
            float speed = angularVelocity.magnitude;
            if (speed > 0f)
            {
                rotation = Quaternion.AngleAxis(speed * deltaTime * Mathf.Rad2Deg, angularVelocity / speed) * rotation;
            }
            position += centre - worldCenterOfMass;
        }
    }
}
