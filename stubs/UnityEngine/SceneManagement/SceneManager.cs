// Stand-in for the Unity engine's SceneManager: a scene load is handed to the host, which switches to that scene after the frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static string requested;

        public static void LoadScene(string sceneName)
        {
            Debug.Log("SceneManager.LoadScene: " + sceneName);
            requested = sceneName;
        }
    }
}
