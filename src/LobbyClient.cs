using System;
using System.Collections.Generic;
using PlayerIOClient;

/// <summary>
/// The client of the matchmaking lobby: joins the lobby's room of the signed-in player with the
/// lobby login, keeps the one lobby connection and what the lobby said of itself when it became
/// ready for a registration (its id and version).
/// </summary>
internal sealed class LobbyClient
{
    private static LobbyClient _instance;

    private LobbyConnection _connection;
    private string _serverId;
    private int _serverVersion;

    public static LobbyClient GetInstance()
    {
        if (_instance == null)
        {
            _instance = new LobbyClient();
        }
        return _instance;
    }

    public void Connect(Dictionary<string, string> authArgs, SessionReportService reporter, Action<LobbyConnection> onConnected, Action<Exception, bool> onFailed)
    {
        Close();
        string room = ConfigInitializer.Get("LobbyRoom");
        ConnectionManager.GetInstance().JoinRoom(room, authArgs, connection =>
        {
            _connection = new LobbyConnection(connection, room + " room as " + ConnectionManager.GetInstance().GetUserId());
            _connection.AddMessageListener(OnMessage);
            onConnected(_connection);
        }, onFailed);
    }

    public void Close()
    {
        if (_connection != null)
        {
            _connection.Close();
            _connection = null;
        }
    }

    public bool IsConnected()
    {
        return _connection != null && _connection.IsConnected();
    }

    public string GetServerId()
    {
        return _serverId;
    }

    public int GetServerVersion()
    {
        return _serverVersion;
    }

    private void OnMessage(object sender, Message message)
    {
        if (message.Type == StringDecoder.GetString(28840896))
        {
            _serverId = message.GetString(0u);
            _serverVersion = message.GetInt(1u);
        }
    }
}
