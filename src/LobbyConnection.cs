using PlayerIOClient;

/// <summary>
/// The connection to the lobby server: sends messages and hands on what the server sends and its
/// closing of the connection.
/// </summary>
internal sealed class LobbyConnection
{
    private readonly Connection _connection;
    private readonly string _info;

    public LobbyConnection(Connection connection, string info)
    {
        _connection = connection;
        _info = info;
    }

    public void Send(string type, object[] parameters)
    {
        _connection.Send(Message.Create(type, parameters));
    }

    public void Send(Message message)
    {
        _connection.Send(message);
    }

    public void AddMessageListener(MessageReceivedEventHandler listener)
    {
        _connection.OnMessage += listener;
    }

    public void RemoveMessageListener(MessageReceivedEventHandler listener)
    {
        _connection.OnMessage -= listener;
    }

    public void AddDisconnectListener(DisconnectEventHandler listener)
    {
        _connection.OnDisconnect += listener;
    }

    public void RemoveDisconnectListener(DisconnectEventHandler listener)
    {
        _connection.OnDisconnect -= listener;
    }

    public string GetConnectionInfo()
    {
        return _info;
    }

    public bool IsConnected()
    {
        return _connection.Connected;
    }

    public void Close()
    {
        _connection.Disconnect();
    }
}
