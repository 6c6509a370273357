/// <summary>
/// The layout the garage opens on, the garage unless build mode was the last one, and the game
/// mode of the battle the lobby entered.
/// </summary>
internal static class GameModeProvider
{
    private static ScreenLayout _screenLayout = ScreenLayout.Garage;
    private static GameModeType _gameModeType = GameModeType.Normal;

    public static ScreenLayout GetScreenLayout()
    {
        return _screenLayout;
    }

    public static void SetScreenLayout(ScreenLayout screenLayout)
    {
        _screenLayout = screenLayout;
    }

    public static GameModeType GetGameModeType()
    {
        return _gameModeType;
    }

    public static void SetGameModeType(GameModeType gameModeType)
    {
        _gameModeType = gameModeType;
    }
}
