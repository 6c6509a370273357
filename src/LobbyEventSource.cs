using System;

/// <summary>
/// The lobby's connection events: a listener gets the chat connection once the player is signed in
/// to the chat server.
/// </summary>
internal class LobbyEventSource
{
    public void AddConnectionListener(Action<IRemoteConnection> listener)
    {
        ChatConnectionManager chat = ChatConnectionManager.GetInstance();
        chat.StartLogin(result => listener((IRemoteConnection)chat.GetClient()),
            error => Utility.Console.LogWarning("Chat sign-in failed: " + error.Message));
    }
}
