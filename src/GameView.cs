/// <summary>
/// Names shared by the materials of the game's views.
/// </summary>
internal static class GameView
{
    /// <summary>
    /// The material value that darkens a part: 0 looks whole, 1 fully dark.
    /// </summary>
    public const string FaderPropertyName = "_Fader";
}
