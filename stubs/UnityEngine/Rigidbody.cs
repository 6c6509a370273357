// Stand-in for the Unity engine's Rigidbody: the body's mass and motion.
namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        public bool isKinematic;

        public float mass = 1f;

        public Vector3 velocity;

        public Vector3 position
        {
            get { return transform.position; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
        }

        // Bodies never sleep in this stand-in, so there is nothing to wake.
        public void WakeUp()
        {
        }

        // A force acting for one physics step changes the velocity by force / mass * step. Kinematic
        // bodies ignore forces; the turn an off-centre force would give is not simulated.
        public void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            if (isKinematic)
            {
                return;
            }
            velocity += force / mass * Time.fixedDeltaTime;
        }
    }
}
