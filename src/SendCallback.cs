using System;

/// <summary>
/// Numbers each message a router sends, so a reply or failure can be matched to it.
/// </summary>
internal sealed class SendCallback
{
    private static int _lastMessageId;

    private readonly int _messageId;

    public SendCallback(ServerMessageRouter router, PlayerIOClient.Connection connection, Action<Exception> onError)
    {
        _messageId = ++_lastMessageId;
    }

    public int GetMessageId()
    {
        return _messageId;
    }
}
