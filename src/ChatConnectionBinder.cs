using System;

/// <summary>
/// Writes a chat connection's connects and disconnects to a message log, until the returned action
/// stops it.
/// </summary>
internal static class ChatConnectionBinder
{
    public static Action Bind(IRemoteConnection connection, MessageLog log)
    {
        Action connected = () => log.Add("Chat connected");
        Action disconnected = () => log.Add("Chat disconnected");
        connection.AddConnectedListener(connected);
        connection.AddDisconnectedListener(disconnected);
        return () =>
        {
            connection.RemoveConnectedListener(connected);
            connection.RemoveDisconnectedListener(disconnected);
        };
    }
}
