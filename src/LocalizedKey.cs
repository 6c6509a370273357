/// <summary>
/// The key type of the game's localised texts.
/// </summary>
internal sealed class LocalizedKey
{
}
