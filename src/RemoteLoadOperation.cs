/*
 * A Mothership-kind chat channel tied to a lobby on a remote connection. The constructor stores
 * the room and connection, registers for delivery and joins at once, and Release leaves the lobby
 * and closes the channel.
 */
using System;

internal sealed class RemoteLoadOperation : ChatChannel2
{
    public RemoteLoadOperation(IRemoteConnection connection, ChatControllerBase controller, string roomName) : base(controller)
    {
        _roomName = roomName;
        _channelName = StringDecoder.GetString(28897950);
        _connection = connection;
        _address = DeliveryAddress();
        RegisterForDelivery();
        Join();
    }

    protected override void Join()
    {
        Utility.Console.Log(StringDecoder.GetString(28959094));
        // Join failures are reported through OnRequestFailed.
        _connection.JoinLobby(_roomName, OnRequestFailed);
    }

    public override void Release()
    {
        // Without a connection no leave happens, but the channel is still closed.
        if (_connection != null) {
            _connection.LeaveLobby(OnLeaveFailed);
        }
        OpenChannels.Close(_channelName);
    }

    public override ChatChannel2.ChannelKind GetKind()
    {
        return ChatChannel2.ChannelKind.Mothership;
    }

    private string _roomName;
}
