// Stand-in for the Unity engine's Animation: plays named clips; nothing is animated.
namespace UnityEngine
{
    public sealed class Animation : Behaviour
    {
    }
}
