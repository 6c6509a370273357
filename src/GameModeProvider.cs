/// <summary>
/// The layout the garage opens on: the garage unless build mode was the last one.
/// </summary>
internal static class GameModeProvider
{
    private static ScreenLayout _screenLayout = ScreenLayout.Garage;

    public static ScreenLayout GetScreenLayout()
    {
        return _screenLayout;
    }
}
