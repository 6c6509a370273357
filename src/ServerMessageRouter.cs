/*
 * Sends messages over a PlayerIO connection and routes incoming ones by type string to handlers.
 * Each handler is removed after it runs once, so a type must be registered again to be handled
 * again. RegisterHandlers maps the given types, plus three fixed ones, to one handler.
 */
using System;
using System.Collections.Generic;

internal sealed class ServerMessageRouter {
    PlayerIOClient.Connection _connection;
    PlayerIOClient.Client _client;
    Dictionary<string, Action<object, PlayerIOClient.Message>> _handlers = new Dictionary<string, Action<object, PlayerIOClient.Message>>();

    public ServerMessageRouter(PlayerIOClient.Connection conn, PlayerIOClient.Client client) {
        _connection = conn;
        SetClient(client);
    }

    public PlayerIOClient.Client GetClient() {
        return _client;
    }

    private void SetClient(PlayerIOClient.Client client) {
        _client = client;
    }

    public void RegisterHandlers(string[] messageTypes, Action<object, PlayerIOClient.Message> handler) {
        foreach(string messageType in messageTypes) {
            _handlers[messageType] = handler;
        }
        // A type registered again, including these three fixed ones, takes the new handler.
        _handlers[StringDecoder.GetString(28887009)] = handler;
        _handlers[StringDecoder.GetString(28887026)] = handler;
        _handlers[StringDecoder.GetString(28935214)] = handler;
    }

    public void SendMessage(PlayerIOClient.Message message, Action<Exception> error) {
        // Throws NotConnectedException rather than queuing while disconnected.
        if(!_connection.Connected) {
            throw new NotConnectedException();
        }

        SendCallback callback = new SendCallback(this, _connection, error);
        // The callback's message id is appended as the message's last argument before it is sent.
        message.Add(callback.GetMessageId());
        _connection.Send(message);
    }

    internal void DispatchMessage(object sender, PlayerIOClient.Message message) {
        if(_handlers.ContainsKey(message.Type)) {
            _handlers[message.Type](sender, message);
            // Removed after its single call, so a repeat message of this type is ignored until
            // re-registered.
            _handlers.Remove(message.Type);
        }
    }
}
