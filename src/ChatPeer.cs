/*
 * Client chat connection over Photon TCP. The overrides hand fixed host, app, region, queue and
 * timeout settings to ApiSession, and OnInitialize connects right away. Each outgoing call builds
 * a byte-keyed parameter dictionary and sends it through SendIfConnected under a small operation
 * code. OnEvent decodes incoming events and routes them by channel name to components in the
 * channels map, which RegisterChannel and UnregisterChannel maintain. Public and mothership
 * messages reach one named component, while private messages go to every registered component.
 */
using UnityEngine;
using System.Collections.Generic;

using ChatServiceLayer.Photon;
using Svelto.DataStructures;

internal sealed class ChatPeer : ApiSession, IRemoteConnection
{
    /// <summary>
    /// Maps a channel name to its component through a weak reference, so the peer does not keep
    /// components alive; an entry whose Target comes back null is only logged when a message
    /// arrives for it.
    /// </summary>
    private Dictionary<string, WeakReference<ChatComponentBase>> channels = new Dictionary<string, WeakReference<ChatComponentBase>>();

    public ChatPeer(string connectionName) : base(connectionName, ExitGames.Client.Photon.ConnectionProtocol.Tcp) { }

    protected override string ServerHost() {
        return StringDecoder.GetString(28887676);
    }

    protected override string AppId() {
        return StringDecoder.GetString(28887701);
    }

    protected override string AppVersion() {
        return StringDecoder.GetString(28887725);
    }

    protected override string Region() {
        return StringDecoder.GetString(28887740);
    }

    /// <summary>
    /// The values from here down to AutoReconnect are constants that ApiSession reads; they are the
    /// same for every ChatPeer, since none depends on the connection name or any field.
    /// </summary>
    protected override int MaxQueuedOperations() {
        return 100;
    }

    protected override int MaxPendingRequests() {
        return 200;
    }

    protected override int DisconnectTimeoutMs() {
        return 30000;
    }

    protected override int MaxMessageBatch() {
        return 200;
    }

    protected override int __n7f3cdbbefe028ab8d13ad192() {
        return 2;
    }

    protected override int InitialDelay() {
        return 0;
    }

    protected override byte ClientPriority() {
        return 0;
    }

    protected override byte DefaultPriority() {
        return 50;
    }

    protected override int ConnectTimeoutMs() {
        return 10000;
    }

    protected override bool AutoReconnect() {
        return false;
    }

    /// <summary>
    /// Connect is called right after logging, so the connection attempt starts as soon as the base
    /// session initializes, with no separate start call.
    /// </summary>
    protected override void OnInitialize() {
        Utility.Console.Log(StringDecoder.GetString(28887751));
        Connect();
    }

    /// <summary>
    /// Each field is read under a fixed byte key and cast directly, so a value stored with a
    /// different type throws InvalidCastException before base.OnEvent is reached.
    /// </summary>
    public override void OnEvent(ExitGames.Client.Photon.EventData eventData)
    {
        switch ((ChatEventCode)eventData.Code)
        {
        case ChatEventCode.ChatMessage:
            string sender = (string)eventData.Parameters[(byte)5];
            string text = (string)eventData.Parameters[(byte)2];
            int senderLevel = (int)eventData.Parameters[(byte)7];
            ExtraSettings settings = (ExtraSettings)(int)eventData.Parameters[(byte)20];
            int settingsValue = (int)eventData.Parameters[(byte)21];
            bool isSystem = (bool)eventData.Parameters[(byte)6];
            bool isModerator = (bool)eventData.Parameters[(byte)15];
            bool isDeveloper = (bool)eventData.Parameters[(byte)16];
            ChatChannel2.ChannelKind kind = (ChatChannel2.ChannelKind)(int)eventData.Parameters[(byte)1];
            // Keys 14, 19 and 3 (history, platoon and channel name) are read only for
            // non-mothership kinds; a mothership message is delivered from the shared keys alone.
            if (kind == ChatChannel2.ChannelKind.Mothership)
            {
                OnMothershipMessage(sender, text, senderLevel, isSystem, isModerator, isDeveloper, settings, settingsValue);
            }
            else
            {
                bool isHistory = (bool)eventData.Parameters[(byte)14];
                bool isPlatoon = (bool)eventData.Parameters[(byte)19];
                string channelName = (string)eventData.Parameters[(byte)3];
                DeliverToChannel(channelName, sender, text, senderLevel, isSystem, isModerator, isDeveloper, settings, settingsValue, isPlatoon, isHistory);
            }
            break;
        case ChatEventCode.PrivateChatMessage:
            string privateSender = (string)eventData.Parameters[(byte)5];
            string privateText = (string)eventData.Parameters[(byte)2];
            int privateSenderLevel = (int)eventData.Parameters[(byte)7];
            bool privateIsSystem = (bool)eventData.Parameters[(byte)6];
            OnPrivateMessage(privateSender, privateText, privateSenderLevel, privateIsSystem);
            break;
        }
        // The base handler runs after the switch for every event code, including codes this switch
        // does not handle.
        base.OnEvent(eventData);
    }

    public void JoinLobby(string lobbyName, System.Action<System.Exception> onError) {
        System.Console.WriteLine(StringDecoder.GetString(28887786));
        // Opcode 1 with the Mothership kind and a lobby name under key 4; JoinRoom sends the same
        // opcode 1 but puts a channel name under key 3 instead.
        Dictionary<byte, object> parameters = new Dictionary<byte, object>
        {
            { (byte)1, ChatChannel2.ChannelKind.Mothership },
            { (byte)4, lobbyName }
        };
        SendIfConnected(new ExitGames.Client.Photon.OperationRequest() { OperationCode = (byte)1, Parameters = parameters }, onError, false, 0);
    }

    public void LeaveLobby(System.Action<System.Exception> onError) {
        // Key 1 holds the lobby's kind; the server knows which lobby the player is in.
        Dictionary<byte, object> parameters = new Dictionary<byte, object>
        {
            { (byte)1, ChatChannel2.ChannelKind.Mothership }
        };
        SendIfConnected(new ExitGames.Client.Photon.OperationRequest() { OperationCode = (byte)4, Parameters = parameters }, onError, false, 0);
    }

    public void JoinRoom(ChatChannel2.ChannelKind kind, string channelName, System.Action<System.Exception> onError, int limit = -1) {
        System.Console.WriteLine(StringDecoder.GetString(28887816) + channelName);
        Dictionary<byte, object> parameters = new Dictionary<byte, object>
        {
            { (byte)1, kind },
            { (byte)3, channelName }
        };
        // The default -1 means key 13 is left out; any other value, including 0, is sent. For
        // example JoinRoom(kind, name, onError, 8) sends keys 1, 3 and 13.
        if (limit != -1) parameters[(byte)13] = limit;
        SendIfConnected(new ExitGames.Client.Photon.OperationRequest() { OperationCode = (byte)1, Parameters = parameters }, onError, false, 0);
    }

    public void RegisterChannel(string channelName, ChatComponentBase component) {
        Utility.Console.Log(StringDecoder.GetString(28887844) + channelName);
        // Dictionary.Add throws on a name that is already registered, so a channel must be
        // unregistered before the same name is registered again.
        channels.Add(channelName, new WeakReference<ChatComponentBase>(component));
    }

    public void UnregisterChannel(string channelName) {
        Utility.Console.Log(StringDecoder.GetString(28887881) + channelName);
        // Removing a name that is not registered does nothing.
        if (channels.ContainsKey(channelName)) channels.Remove(channelName);
    }

    public void Subscribe(string text, System.Action<System.Exception> onError, bool announce = true)
    {
        ChatChannel2.ChannelKind kind = ChatChannel2.ChannelKind.Mothership;
        // The enum's name serves as the channel name, the same name OnMothershipMessage uses when
        // delivering.
        string channelName = kind.ToString();
        SubscribeWithMode(kind, channelName, text, onError, announce);
    }

    public void SubscribeWithMode(ChatChannel2.ChannelKind kind, string channelName, string text, System.Action<System.Exception> onError, bool announce = true)
    {
        Dictionary<byte, object> parameters = new Dictionary<byte, object>
        {
            { (byte)1, kind },
            { (byte)3, channelName },
            { (byte)2, text },
            { (byte)14, announce }
        };
        // Opcode 2 carries kind, channel name, text and the announce flag under keys 1, 3, 2 and
        // 14.
        SendIfConnected(new ExitGames.Client.Photon.OperationRequest() { OperationCode = (byte)2, Parameters = parameters }, onError, false, 0);
    }

    public void SendPrivateMessage(string target, string text, string senderName, System.Action onSuccess, System.Action<System.Exception> onError)
    {
        Dictionary<byte, object> parameters = new Dictionary<byte, object>
        {
            { (byte)0, senderName },
            { (byte)8, target },
            { (byte)2, text }
        };
        SendIfConnected(new ExitGames.Client.Photon.OperationRequest() { OperationCode = (byte)3, Parameters = parameters }, onError, false, 0);
    }

    public void FetchOnlineUsers(System.Action<System.Exception> onError) {
        // With no connection this logs a warning and returns without calling onError, so the
        // caller gets no error callback in that case.
        if (!HasConnection()) {
            Utility.Console.LogWarning(StringDecoder.GetString(28887920));
            return;
        }

        Utility.Console.Log(StringDecoder.GetString(28887965));
        Dictionary<byte, object> parameters = new Dictionary<byte, object>
        {
            { (byte)1, ChatChannel2.ChannelKind.Mothership }
        };
        SendIfConnected(new ExitGames.Client.Photon.OperationRequest() { OperationCode = (byte)5, Parameters = parameters }, onError, false, 0);
    }

    public void FetchUserStatus(string userName, System.Action<System.Exception> onError) {
        // Same early return as FetchOnlineUsers; this request also uses opcode 5 but sends a user
        // name under key 3 instead of the Mothership kind under key 1.
        if (!HasConnection()) {
            Utility.Console.LogWarning(StringDecoder.GetString(28887920));
            return;
        }
        Utility.Console.Log(StringDecoder.GetString(28889574) + userName);
        if (HasConnection()) {
            Dictionary<byte, object> parameters = new Dictionary<byte, object>
            {
                { (byte)3, userName }
            };
            SendIfConnected(new ExitGames.Client.Photon.OperationRequest() { OperationCode = (byte)5, Parameters = parameters }, onError, false, 0);
        } else {
            Utility.Console.LogWarning(StringDecoder.GetString(28887996));
        }
    }

    public void SendChatMessage(ChatMessageType messageType, string target, System.Action<System.Exception> onError, string text = null, bool flag = true, int count = 0)
    {
        Dictionary<byte, object> parameters = new Dictionary<byte, object>
        {
            { (byte)8, target },
            { (byte)10, messageType },
            { (byte)11, flag }
        };
        // Text and count are optional: a null text leaves out key 2 and a count of zero or less
        // leaves out key 12. For example, SendChatMessage(type, target, onError) sends only keys
        // 8, 10 and 11.
        if (text != null) parameters[(byte)2] = text;
        if (count > 0) parameters[(byte)12] = count;
        ExitGames.Client.Photon.OperationRequest request = new ExitGames.Client.Photon.OperationRequest() { OperationCode = (byte)7, Parameters = parameters };
        SendIfConnected(request, onError, false, 0);
    }

    public bool IsConnected() {
        return HasConnection();
    }

    public bool IsWaitingForAnswer() {
        return HasPendingAnswers;
    }

    private void OnMothershipMessage(string sender, string text, int senderLevel, bool isSystem, bool isModerator, bool isDeveloper, ExtraSettings settings, int settingsValue)
    {
        // Mothership messages are delivered to the entry registered under the enum's name, with
        // platoon and history always false.
        DeliverToChannel(ChatChannel2.ChannelKind.Mothership.ToString(), sender, text, senderLevel, isSystem, isModerator, isDeveloper, settings, settingsValue, false, false);
    }

    private void DeliverToChannel(string channelName, string sender, string text, int senderLevel, bool isSystem, bool isModerator, bool isDeveloper, ExtraSettings settings, int settingsValue, bool isPlatoon, bool isHistory)
    {
        SenderMessage message = new SenderMessage(sender, senderLevel, isPlatoon, isSystem, isModerator, isDeveloper, text, isHistory, settings, settingsValue, false);
        WeakReference<ChatComponentBase> reference;
        // An unregistered channel name logs an error and the message is dropped; a registered
        // entry whose component is gone logs a warning instead.
        if (channels.TryGetValue(channelName, out reference))
        {
            var component = reference.Target;
            if (component != null)
            {
                component.HandleIncomingMessage(message, this);
            }
            else
            {
                Utility.Console.LogWarning(string.Format(StringDecoder.GetString(28887049), channelName));
            }
        }
        else
        {
            Utility.Console.LogError(StringDecoder.GetString(28887120) + channelName);
        }
    }

    private void OnPrivateMessage(string sender, string text, int senderLevel, bool isSystem)
    {
        BroadcastMessage message = new BroadcastMessage(sender, text);
        // A private message goes to every registered component rather than to one channel, and
        // each entry whose Target is null produces its own warning.
        foreach (var entry in channels)
        {
            var component = entry.Value.Target;
            if (component != null)
            {
                component.HandleIncomingMessage(message, this);
            }
            else
            {
                Utility.Console.LogWarning(string.Format(StringDecoder.GetString(28887049), entry.Key));
            }
        }
    }

    /// <summary>
    /// These four methods pass the action to the matching ApiSession listener and add nothing of
    /// their own.
    /// </summary>
    internal void QueueOnConnected(System.Action action) {
        ListenForConnected(action);
    }

    internal void QueueOnDisconnected(System.Action action) {
        ListenForDisconnected(action);
    }

    internal void QueueOnConnectionError(System.Action action) {
        ListenForConnectionError(action);
    }

    internal void QueueOnClosed(System.Action action) {
        ListenForClosed(action);
    }
}
