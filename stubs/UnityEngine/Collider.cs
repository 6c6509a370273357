// Stand-in for the Unity engine's Collider: the shape a body touches others with.
namespace UnityEngine
{
    public class Collider : Component
    {
    }
}
