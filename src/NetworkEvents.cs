/// <summary>
/// The events that the client sends to the game server.
/// </summary>
internal static class NetworkEvents
{
    internal enum NetworkEvent
    {
        OnPlayerInputChanged,
        ClientUnregistered
    }
}
