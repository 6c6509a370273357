using Rewired;

/// <summary>
/// The game's input players; the system player holds the actions of menus and build mode.
/// </summary>
internal static class InputSystem
{
    private static readonly Player _systemPlayer = new Player();

    public static Player GetSystemPlayer()
    {
        return _systemPlayer;
    }
}
