/// <summary>
/// Takes the events of a practice battle, which has no game server.
/// </summary>
internal abstract class AISimulationNetworkController : NetworkEventSink
{
}
