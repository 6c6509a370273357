/// <summary>
/// The chat of a practice battle against bots: one local channel, whose messages go nowhere but the
/// player's own chat.
/// </summary>
internal sealed class AIChatController : ChatController
{
    protected override void OpenDefaultChannel()
    {
        OpenChannel(ChatChannel2.ChannelKind.SinglePlayer, null, -1);
    }
}
