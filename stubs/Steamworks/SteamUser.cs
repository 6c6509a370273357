// Stand-in for the Steamworks API's SteamUser: the signed-in Steam account's id.
namespace Steamworks
{
    public static class SteamUser
    {
        internal static ulong steamId = 76561190000000001;

        public static ulong GetSteamID()
        {
            return steamId;
        }
    }
}
