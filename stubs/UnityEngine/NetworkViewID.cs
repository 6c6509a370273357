// Stand-in for the Unity engine's NetworkViewID: the identifier of a networked view.
namespace UnityEngine
{
    public struct NetworkViewID
    {
    }
}
