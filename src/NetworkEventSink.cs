/// <summary>
/// Sends events to the game server.
/// </summary>
internal abstract class NetworkEventSink
{
    public abstract void SendEvent(NetworkEvents.NetworkEvent networkEvent, SerializableBase data);
}
