/// <summary>
/// The player's profile as the client holds it; the lobby registration is given one.
/// </summary>
internal sealed class PlayerProfileRepository
{
}
