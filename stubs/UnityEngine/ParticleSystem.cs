// Stand-in for the Unity engine's ParticleSystem: an effect's component; nothing is emitted.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
    }
}
