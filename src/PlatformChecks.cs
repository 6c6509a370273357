/// <summary>
/// What kind of session a game mode stands for. The dojo, on a server or offline, and the
/// mothership are no battle modes of GameModeType, so none of these holds for one.
/// </summary>
internal static class PlatformChecks
{
    public static bool IsDojoMode(GameModeType gameModeType)
    {
        return false;
    }

    public static bool IsOfflineDojo(GameModeType gameModeType)
    {
        return false;
    }

    public static bool IsMothershipMode(GameModeType gameModeType)
    {
        return false;
    }
}
