using ChatServiceLayer.Photon;

internal sealed class SinglePlayerChannel : ChatChannel2 {
    /// <summary>
    /// The connection is kept so Release can unregister this channel by its name.
    /// </summary>
    public SinglePlayerChannel(IRemoteConnection connection, ChatControllerBase controller) : base(controller) {
        hhy = StringDecoder.GetString(28897032);
        hhz = connection;
        hia = hik();
        __n01fc85e2d021f45a0e952ba2();
    }

    public override ChannelKind GetKind() {
        return ChannelKind.SinglePlayer;
    }

    /// <summary>
    /// Left empty, so messages sent on this channel go nowhere.
    /// </summary>
    public override void SendOperation(OutgoingMessage message) {
    }

    public override void Release() {
        // The connection may be null, and the ca call below still runs in that case.
        if (hhz != null) hhz.UnregisterChannel(hhy);
        ca.dlu(hhy);
    }
}
