/// <summary>
/// Caches the stats the client sends to the game server.
/// </summary>
internal abstract class ClientStatsCacher
{
}
