using ChatServiceLayer.Photon;

internal sealed class SinglePlayerChannel : ChatChannel2 {
    /// <summary>
    /// The connection is kept so Release can unregister this channel by its name.
    /// </summary>
    public SinglePlayerChannel(IRemoteConnection connection, ChatControllerBase controller) : base(controller) {
        _channelName = StringDecoder.GetString(28897032);
        _connection = connection;
        _address = DeliveryAddress();
        RegisterForDelivery();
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
        // The connection may be null, and the OpenChannels call below still runs in that case.
        if (_connection != null) _connection.UnregisterChannel(_channelName);
        OpenChannels.Close(_channelName);
    }
}
