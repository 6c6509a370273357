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
        hhy = channelName;
        hhz = connection;
        hia = hik();
        __n01fc85e2d021f45a0e952ba2();
        __nb7ec56bdd632dbf2cdffefab();
    }

    protected override void __nb7ec56bdd632dbf2cdffefab()
    {
        hhz.JoinRoom(_kind, hhy, hil, _limit);
    }

    public override ChannelKind GetKind()
    {
        return _kind;
    }
}
