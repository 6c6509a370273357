// Stand-in for the Unity engine's Light, Projector and LensFlare: they hold whether they are enabled; nothing is lit.
namespace UnityEngine
{
    public sealed class Light : Behaviour
    {
    }

    public sealed class Projector : Behaviour
    {
    }

    public sealed class LensFlare : Behaviour
    {
    }
}
