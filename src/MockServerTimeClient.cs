/// <summary>
/// The time of a practice battle, which has no game server.
/// </summary>
internal abstract class MockServerTimeClient : IServerTimeClient
{
}
