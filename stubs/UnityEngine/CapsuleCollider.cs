// Stand-in for the Unity engine's CapsuleCollider: only its type is looked at here.
namespace UnityEngine
{
    public sealed class CapsuleCollider : Collider
    {
    }
}
