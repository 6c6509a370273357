using System;
using System.Collections.Generic;

/// <summary>
/// A chat channel of one kind. A subclass names it (hhy), gives it its connection (hhz) and its
/// address there (hia, from hik), then registers it (__n01fc...) and may join it. Messages the
/// connection delivers, and the ones added here, are kept and handed to the owner with the channel
/// as their context.
/// </summary>
internal abstract class ChatChannel2 : ChatComponentBase
{
    protected string hhy;
    protected IRemoteConnection hhz;
    protected string hia;

    private readonly List<ChatMessage2> _messages = new List<ChatMessage2>();
    private ChatControllerBase _owner;

    protected ChatChannel2(ChatControllerBase owner)
    {
        _owner = owner;
    }

    public abstract ChannelKind GetKind();

    public string GetName()
    {
        return hhy;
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
            hhz.Subscribe(message.GetText(), hil);
        }
        else
        {
            hhz.SubscribeWithMode(GetKind(), hhy, message.GetText(), hil);
        }
    }

    /// <summary>
    /// Leaves delivery on the connection.
    /// </summary>
    public virtual void Release()
    {
        ca.dlu(hhy);
    }

    /// <summary>
    /// Joins the channel's room on the connection; a channel with no room (a local one) joins
    /// nothing.
    /// </summary>
    protected virtual void __nb7ec56bdd632dbf2cdffefab()
    {
    }

    /// <summary>
    /// The address the connection delivers this channel's messages under: lobby messages come under
    /// the kind's name, the others under their channel's name.
    /// </summary>
    protected string hik()
    {
        return GetKind() == ChannelKind.Mothership ? GetKind().ToString() : hhy;
    }

    /// <summary>
    /// Registers the channel for delivery on its connection.
    /// </summary>
    protected void __n01fc85e2d021f45a0e952ba2()
    {
        if (hhz != null)
        {
            hhz.RegisterChannel(hia, this);
        }
        ca.Open(hhy, hhz, hia);
    }

    /// <summary>
    /// A join or send that failed is told in the channel.
    /// </summary>
    protected void hil(Exception error)
    {
        Utility.Console.LogWarning("Chat channel " + hhy + ": " + error.Message);
        AddSystemMessage(new SystemMessage(error.Message));
    }

    /// <summary>
    /// A failure while leaving is only logged: the channel is gone.
    /// </summary>
    protected void him(Exception error)
    {
        Utility.Console.LogWarning("Chat channel " + hhy + " left: " + error.Message);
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
