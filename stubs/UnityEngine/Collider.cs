// Stand-in for the Unity engine's Collider: the shape a body touches others with, its world bounds, the body it belongs to, and where a ray meets it.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;

        public bool enabled = true;

        public PhysicMaterial sharedMaterial;

        public Rigidbody attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }

        // A shape this stand-in has no geometry for covers only its position.
        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        // Where a ray from outside the shape first meets it (a shape without geometry is never met).
        internal virtual bool Intersect(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            return false;
        }
    }
}
