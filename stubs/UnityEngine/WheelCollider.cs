// Stand-in for the Unity engine's WheelCollider: only its type is looked at here.
namespace UnityEngine
{
    public sealed class WheelCollider : Collider
    {
    }
}
