/// <summary>
/// The game server's time.
/// </summary>
internal interface IServerTimeClient
{
}
