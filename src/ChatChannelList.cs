using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The chat channels the player is in.
/// </summary>
internal abstract class ChatChannelList : IEnumerable<ChatChannel2>
{
    public abstract ChatChannel2 this[int index] { get; }

    public abstract int IndexOf(ChatChannel2 channel);

    public abstract int GetCount();

    public abstract ChatChannel2 AddChannel(ChatChannel2.ChannelKind kind, string channelName, int id);

    public abstract void RemoveChannel(ChatChannel2 channel);

    public abstract void ReleaseChannel(ChatChannel2 channel, ChatControllerBase owner);

    public abstract IEnumerator<ChatChannel2> GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
