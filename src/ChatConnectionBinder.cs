/// <summary>
/// Writes a chat connection's connects and disconnects to a message log.
/// </summary>
internal static class ChatConnectionBinder
{
    public static void Bind(IRemoteConnection connection, MessageLog log)
    {
        connection.AddConnectedListener(() => log.Add("Chat connected"));
        connection.AddDisconnectedListener(() => log.Add("Chat disconnected"));
    }
}
