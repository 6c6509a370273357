/// <summary>
/// A view that chat messages are delivered to.
/// </summary>
internal abstract class ChatComponentBase
{
    public abstract void HandleIncomingMessage(ChatMessage2 message, object context);
}
