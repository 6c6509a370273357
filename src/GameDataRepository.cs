/// <summary>
/// The game's data as the client holds it; the lobby registration is given one.
/// </summary>
internal sealed class GameDataRepository
{
}
