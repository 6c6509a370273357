// Stand-in for the Unity engine's Collider: the shape a body touches others with, and its world bounds.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;

        // A shape this stand-in has no geometry for covers only its position.
        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }
}
