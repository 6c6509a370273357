/// <summary>
/// The chat of the garage: the lobby's channel.
/// </summary>
internal sealed class MothershipChatController : ChatController
{
    protected override void OpenDefaultChannel()
    {
        OpenChannel(ChatChannel2.ChannelKind.Mothership, ConfigInitializer.Get("ChatLobby"), -1);
    }
}
