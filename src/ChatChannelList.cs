using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The chat channels the player is in, in tab order. A new channel is made for its kind on the chat
/// connection: the lobby from its name, the local practice channel, or a room of a match, platoon
/// or friend (the id is its member limit, -1 for none).
/// </summary>
internal class ChatChannelList : IEnumerable<ChatChannel2>
{
    private readonly List<ChatChannel2> _channels = new List<ChatChannel2>();

    public ChatChannel2 this[int index]
    {
        get { return _channels[index]; }
    }

    public int IndexOf(ChatChannel2 channel)
    {
        return _channels.IndexOf(channel);
    }

    public int GetCount()
    {
        return _channels.Count;
    }

    public ChatChannel2 AddChannel(ChatChannel2.ChannelKind kind, string channelName, int id)
    {
        IRemoteConnection connection = (IRemoteConnection)ChatConnectionManager.GetInstance().GetClient();
        ChatChannel2 channel;
        switch (kind)
        {
            case ChatChannel2.ChannelKind.Mothership:
                channel = new RemoteLoadOperation(connection, null, channelName);
                break;
            case ChatChannel2.ChannelKind.SinglePlayer:
                channel = new SinglePlayerChannel(connection, null);
                break;
            default:
                channel = new ChatRoomChannel(connection, null, kind, channelName, id);
                break;
        }
        _channels.Add(channel);
        return channel;
    }

    public void RemoveChannel(ChatChannel2 channel)
    {
        channel.Release();
        _channels.Remove(channel);
    }

    /// <summary>
    /// The owner lets the channel go: it hears of the channel no more, and the channel closes.
    /// </summary>
    public void ReleaseChannel(ChatChannel2 channel, ChatControllerBase owner)
    {
        channel.SetOwner(null);
        RemoveChannel(channel);
    }

    public IEnumerator<ChatChannel2> GetEnumerator()
    {
        return _channels.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
