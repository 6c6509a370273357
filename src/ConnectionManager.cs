using System;
using System.Collections.Generic;
using PlayerIOClient;

/// <summary>
/// The connection to the PlayerIO services: signs the player in and opens a connection, with its
/// own message router, for each exchange that asks for one.
/// </summary>
internal sealed class ConnectionManager
{
    private static ConnectionManager _instance;

    private Client _client;

    public static ConnectionManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new ConnectionManager();
        }
        return _instance;
    }

    public void AuthenticateWithToken(string authType, string token, Action<Client> onSuccess, Action<Exception> onError)
    {
        Authenticate(new Dictionary<string, string> { { "authType", authType }, { "token", token } }, onSuccess, onError);
    }

    public void AuthenticateWithPassword(string username, string password, Action<Client> onSuccess, Action<Exception> onError)
    {
        Authenticate(new Dictionary<string, string> { { "username", username }, { "password", password } }, onSuccess, onError);
    }

    private void Authenticate(Dictionary<string, string> arguments, Action<Client> onSuccess, Action<Exception> onError)
    {
        Utility.Console.Log("Connecting to PlayerIO with " + (arguments.ContainsKey("token") ? "a sign-in token" : "a name and password"));
        PlayerIO.Authenticate(ConfigInitializer.Get("PlayerIOGameId"), "public", arguments, null, client =>
        {
            _client = client;
            onSuccess(client);
        }, error => onError(error));
    }

    /// <summary>
    /// The signed-in player's id, or null before signing in.
    /// </summary>
    public string GetUserId()
    {
        return _client == null ? null : _client.ConnectUserId;
    }

    public string GetUserName()
    {
        return PlayerIOSession.Username;
    }

    /// <summary>
    /// The name of the chat connection: the service its operations go to.
    /// </summary>
    public string GetConnection()
    {
        return ConfigInitializer.Get("ChatService");
    }

    public void RequestRouter(Action<ServerMessageRouter> onReady, Action<Exception, bool> onError)
    {
        if (_client == null)
        {
            onError(new NotConnectedException(), false);
            return;
        }
        string room = ConfigInitializer.Get("ServiceRoom");
        _client.Multiplayer.CreateJoinRoom(room, room, false, null, null, connection =>
        {
            var router = new ServerMessageRouter(connection, _client);
            connection.OnMessage += router.DispatchMessage;
            onReady(router);
        }, error => onError(error, true));
    }

    /// <summary>
    /// Joins a room of the game with join data, as the signed-in player.
    /// </summary>
    public void JoinRoom(string room, Dictionary<string, string> joinData, Action<Connection> onJoined, Action<Exception, bool> onError)
    {
        if (_client == null)
        {
            onError(new NotConnectedException(), false);
            return;
        }
        _client.Multiplayer.CreateJoinRoom(room, room, false, null, joinData, connection => onJoined(connection), error => onError(error, true));
    }
}
