/// <summary>
/// The game server's time of an online battle.
/// </summary>
internal abstract class ServerTimeClient : IServerTimeClient
{
}
