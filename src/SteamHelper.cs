/// <summary>
/// Asks Steam whether the game was started from the Steam client.
/// </summary>
internal sealed class SteamHelper
{
    private static SteamHelper _instance;

    public static SteamHelper GetInstance()
    {
        if (_instance == null)
        {
            _instance = new SteamHelper();
        }
        return _instance;
    }

    public bool IsSteamClientLaunched()
    {
        return Steamworks.SteamAPI.IsSteamRunning();
    }
}
