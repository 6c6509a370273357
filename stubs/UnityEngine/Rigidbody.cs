// Stand-in for the Unity engine's Rigidbody: the body's mass, inertia and motion; the frame loop's physics step integrates its forces and torques.
namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        Vector3 _force;
        Vector3 _torque;

        public bool isKinematic;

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

        // One physics step: forces change the velocities (a = F / m, and per principal axis of the
        // inertia tensor alpha = torque / I), then the body moves and turns about its centre of mass.
        internal void Step(float deltaTime)
        {
            Vector3 force = _force;
            Vector3 torque = _torque;
            _force = Vector3.zero;
            _torque = Vector3.zero;
            if (isKinematic || !gameObject.activeInHierarchy)
            {
                return;
            }
            velocity += force / mass * deltaTime;
            Quaternion axes = rotation * inertiaTensorRotation;
            Vector3 turning = Quaternion.Inverse(axes) * torque;
            for (int i = 0; i < 3; i++)
            {
                turning[i] = inertiaTensor[i] > 0f ? turning[i] / inertiaTensor[i] : 0f;
            }
            angularVelocity += axes * turning * deltaTime;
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
