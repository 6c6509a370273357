// Stand-in for the Unity engine's Application: opening an address only logs it, and quitting ends the host's run.
namespace UnityEngine
{
    public static class Application
    {
        internal static bool quitRequested;

        public static bool isPlaying
        {
            get { return true; }
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            quitRequested = true;
        }
    }
}
