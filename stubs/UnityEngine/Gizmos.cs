// Stand-in for the Unity engine's Gizmos: editor-only scene drawing, which the host does not show.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }
}
