// Stand-in for the Steamworks API: the Steam client is not running unless the host script or a test turns it on.
namespace Steamworks
{
    public static class SteamAPI
    {
        internal static bool clientRunning;

        public static bool IsSteamRunning()
        {
            return clientRunning;
        }
    }
}
