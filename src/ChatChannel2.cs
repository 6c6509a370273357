using System;
using System.Collections.Generic;

/// <summary>
/// A chat channel of one kind. A subclass names it, gives it its connection and its address there
/// (from DeliveryAddress), then registers it (RegisterForDelivery) and may join it. Messages the
/// connection delivers, and the ones added here, are kept and handed to the owner with the channel
/// as their context.
/// </summary>
internal abstract class ChatChannel2 : ChatComponentBase
{
    protected string _channelName;
    protected IRemoteConnection _connection;
    protected string _address;

    private readonly List<ChatMessage2> _messages = new List<ChatMessage2>();
    private ChatControllerBase _owner;

    protected ChatChannel2(ChatControllerBase owner)
    {
        _owner = owner;
    }

    public abstract ChannelKind GetKind();

    public string GetName()
    {
        return _channelName;
    }

    public void SetOwner(ChatControllerBase owner)
    {
        _owner = owner;
    }

    /// <summary>
    /// A copy, so the caller may filter it.
    /// </summary>
    public List<ChatMessage2> GetMessages()
    {
        return new List<ChatMessage2>(_messages);
    }

    public void AddSystemMessage(SystemMessage message)
    {
        AddMessage(message);
    }

    public void AddMessage(ChatMessage2 message)
    {
        _messages.Add(message);
        if (_owner != null)
        {
            _owner.HandleIncomingMessage(message, this);
        }
    }

    /// <summary>
    /// The player's own message, shown with what is known of the player.
    /// </summary>
    public void SubmitPlayerMessage(ExtendedSettings message)
    {
        AddMessage(message);
    }

    public void Send(OutgoingMessage message)
    {
        SendOperation(message);
    }

    public override void HandleIncomingMessage(ChatMessage2 message, object context)
    {
        AddMessage(message);
    }

    /// <summary>
    /// Sends the text on the connection: a lobby channel by its kind alone, others by kind and name.
    /// </summary>
    public virtual void SendOperation(OutgoingMessage message)
    {
        if (GetKind() == ChannelKind.Mothership)
        {
            _connection.Subscribe(message.GetText(), OnRequestFailed);
        }
        else
        {
            _connection.SubscribeWithMode(GetKind(), _channelName, message.GetText(), OnRequestFailed);
        }
    }

    /// <summary>
    /// Leaves delivery on the connection.
    /// </summary>
    public virtual void Release()
    {
        OpenChannels.Close(_channelName);
    }

    /// <summary>
    /// Joins the channel's room on the connection; a channel with no room (a local one) joins
    /// nothing.
    /// </summary>
    protected virtual void Join()
    {
    }

    /// <summary>
    /// The address the connection delivers this channel's messages under: lobby messages come under
    /// the kind's name, the others under their channel's name.
    /// </summary>
    protected string DeliveryAddress()
    {
        return GetKind() == ChannelKind.Mothership ? GetKind().ToString() : _channelName;
    }

    /// <summary>
    /// Registers the channel for delivery on its connection.
    /// </summary>
    protected void RegisterForDelivery()
    {
        if (_connection != null)
        {
            _connection.RegisterChannel(_address, this);
        }
        OpenChannels.Open(_channelName, _connection, _address);
    }

    /// <summary>
    /// A join or send that failed is told in the channel.
    /// </summary>
    protected void OnRequestFailed(Exception error)
    {
        Utility.Console.LogWarning("Chat channel " + _channelName + ": " + error.Message);
        AddSystemMessage(new SystemMessage(error.Message));
    }

    /// <summary>
    /// A failure while leaving is only logged: the channel is gone.
    /// </summary>
    protected void OnLeaveFailed(Exception error)
    {
        Utility.Console.LogWarning("Chat channel " + _channelName + " left: " + error.Message);
    }

    internal enum ChannelKind
    {
        Mothership,
        Simulation,
        SinglePlayer,
        Platoon,
        Friend
    }
}
