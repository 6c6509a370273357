// Stand-in for the Unity engine's Gizmos: editor-only scene drawing; what is drawn is logged.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            Debug.Log("Gizmos: line " + from + " to " + to + " in " + color);
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
            Debug.Log("Gizmos: sphere at " + center + " radius " + radius + " in " + color);
        }
    }
}
