/// <summary>
/// The battle modes a player can queue for.
/// </summary>
internal enum GameModeType
{
    Normal,
    Ranked,
    ClassicMode,
    Pit
}
