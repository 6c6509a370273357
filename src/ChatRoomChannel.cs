/// <summary>
/// A chat channel of a match, platoon or friend: it joins its room on the connection when it is
/// created, with the member limit given (-1 for none).
/// </summary>
internal sealed class ChatRoomChannel : ChatChannel2
{
    private readonly ChannelKind _kind;
    private readonly int _limit;

    public ChatRoomChannel(IRemoteConnection connection, ChatControllerBase controller, ChannelKind kind, string channelName, int limit) : base(controller)
    {
        _kind = kind;
        _limit = limit;
        _channelName = channelName;
        _connection = connection;
        _address = DeliveryAddress();
        RegisterForDelivery();
        Join();
    }

    protected override void Join()
    {
        _connection.JoinRoom(_kind, _channelName, OnRequestFailed, _limit);
    }

    public override ChannelKind GetKind()
    {
        return _kind;
    }
}
