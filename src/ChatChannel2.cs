using System.Collections.Generic;

/// <summary>
/// A chat channel of one kind.
/// </summary>
internal abstract class ChatChannel2
{
    public abstract ChannelKind GetKind();

    public abstract string GetName();

    public abstract void SetOwner(ChatControllerBase owner);

    public abstract List<ChatMessage2> GetMessages();

    public abstract void AddSystemMessage(SystemMessage message);

    public abstract void AddMessage(ChatMessage2 message);

    public abstract void SubmitPlayerMessage(ExtendedSettings message);

    public abstract void Send(OutgoingMessage message);

    internal enum ChannelKind
    {
        Mothership,
        Simulation,
        SinglePlayer,
        Platoon,
        Friend
    }
}
