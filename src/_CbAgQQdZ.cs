using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using PlayerIOClient;
using Svelto.Command;
using Svelto.Context;
using Svelto.IoC;
using Svelto.Observer;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class ValuePayload : SerializableBase
{
    public int Amount;
    public float Scale;

    public ValuePayload(int a, float b)
    {
        Amount = a;
        Scale = b;
    }

    public ValuePayload(byte[] a) : base(a)
    {
    }

    public override byte[] Serialize()
    {
        MemoryStream a = new MemoryStream();
        try
        {
            BinaryWriter b = new BinaryWriter(a);
            try
            {
                b.Write(Amount);
                b.Write(Scale);
                return a.ToArray();
            }
            finally
            {
                ((IDisposable)b).Dispose();
            }
        }
        finally
        {
            ((IDisposable)a).Dispose();
        }
    }

    public override void Deserialize(byte[] a)
    {
        MemoryStream b = new MemoryStream(a);
        try
        {
            BinaryReader c = new BinaryReader(b);
            try
            {
                Amount = c.ReadInt32();
                Scale = c.ReadSingle();
            }
            finally
            {
                ((IDisposable)c).Dispose();
            }
        }
        finally
        {
            ((IDisposable)b).Dispose();
        }
    }
}

internal sealed class PlayerDamageCommand : ICommand, IInjectableCommand
{
    private AttackRequest _attackRequest;
    private DamageService _damageService;
    private ActorIndexer _actorIndexer;

    public PlayerDamageCommand()
    {
    }

    [Inject]
    public DamageService DamageHandler
    {
        private get
        {
            return _damageService;
        }
        set
        {
            _damageService = value;
        }
    }

    [Inject]
    public ActorIndexer Notifications
    {
        private get
        {
            return _actorIndexer;
        }
        set
        {
            _actorIndexer = value;
        }
    }

    public ICommand Inject(object a)
    {
        _attackRequest = a as AttackRequest;
        return this;
    }

    public void Execute()
    {
        Notifications.SetActorId(TargetType.Player, _attackRequest.Target, _attackRequest.Target * 2);
        DamageHandler.ApplyDamage(_attackRequest);
    }
}

internal sealed class StatusObservable : Observable
{
    public StatusObservable()
    {
    }
}

internal sealed class DeviceIdentity
{
    public static string LookupKey1;
    public static string LookupKey2;
    public static string LookupKey3;
    public static string LookupKey4;
    public static string LookupKey5;
    public static string LookupKey6;
    public static string LookupKey7;
    public static string LookupKey8;
    public static string LookupKey9;
    public static string LookupKey10;
    public static string LookupKey11;
    public static string LookupKey12;
    public static string LookupKey13;
    private static string _macHash;
    private string _deviceHash = _macHash;
    private string _config1 = StringDecoder.GetString(28866071);
    private string _config2 = StringDecoder.GetString(28866108);
    private string _config3 = StringDecoder.GetString(28866157);
    private string _config4 = StringDecoder.GetString(28866184);

    public void Broadcast(string a)
    {
        object[] b = new object[2];
        b[0] = this;
        b[1] = a;
        MessageBus.gmg().omg(MessageBus.gmh(), "", b);
    }

    public DeviceIdentity()
    {
    }

    static DeviceIdentity()
    {
        LookupKey1 = StringDecoder.GetString(28866207);
        LookupKey2 = StringDecoder.GetString(28866217);
        LookupKey3 = StringDecoder.GetString(28866240);
        LookupKey4 = StringDecoder.GetString(28866269);
        LookupKey5 = StringDecoder.GetString(28866286);
        LookupKey6 = StringDecoder.GetString(28866299);
        LookupKey7 = StringDecoder.GetString(28866320);
        LookupKey8 = StringDecoder.GetString(28866352);
        LookupKey9 = StringDecoder.GetString(28866385);
        LookupKey10 = StringDecoder.GetString(28866422);
        LookupKey11 = StringDecoder.GetString(28866434);
        LookupKey12 = StringDecoder.GetString(28866459);
        LookupKey13 = StringDecoder.GetString(28866481);
        try
        {
            System.Net.NetworkInformation.NetworkInterface[] nics = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
            string model = string.Empty;
            List<string> addresses = new List<string>();

            foreach (System.Net.NetworkInformation.NetworkInterface n in nics)
            {
                System.Net.NetworkInformation.PhysicalAddress address = n.GetPhysicalAddress();

                if (address.ToString() != string.Empty)
                {
                    addresses.Add(address.ToString());
                }
            }

            addresses.Sort();
            string joined = string.Empty;

            foreach (string key in addresses)
            {
                joined += key;
            }

            byte[] deviceHash = System.Text.Encoding.UTF8.GetBytes(joined);
            System.Security.Cryptography.SHA1CryptoServiceProvider sha = new System.Security.Cryptography.SHA1CryptoServiceProvider();
            model = BitConverter.ToString(sha.ComputeHash(deviceHash)).Replace(StringDecoder.GetString(28884347), string.Empty);
            _macHash = model;
        }
        catch
        {
            _macHash = string.Empty;
        }
    }
}

internal sealed class LevelUnlockTracker : IInjectionAware, IWaitForFrameworkDestruction
{
    private uint _highestLevel;
    private Action<uint> _onLevelReached = new Action<uint>((_) => { });
    private UnlockRepository _unlocks;
    private IUnlockedItemsData _unlockedItems;

    public LevelUnlockTracker()
    {
    }

    void IInjectionAware.OnDependenciesInjected()
    {
        Unlocks.LoadLevels(delegate()
        {
            UnlockedItemsAccess.onUnlockedItemsLoaded += OnUnlockedItemsLoaded;
        });
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        UnlockedItemsAccess.onUnlockedItemsLoaded -= OnUnlockedItemsLoaded;
    }

    [Inject]
    public UnlockRepository Unlocks
    {
        private get
        {
            return _unlocks;
        }
        set
        {
            _unlocks = value;
        }
    }

    [Inject]
    public IUnlockedItemsData UnlockedItemsAccess
    {
        private get
        {
            return _unlockedItems;
        }
        set
        {
            _unlockedItems = value;
        }
    }

    public void AddLevelListener(Action<uint> a)
    {
        if (_highestLevel > 0u)
        {
            a(_highestLevel);
        }
        else
        {
            _onLevelReached += a;
        }
    }

    public void RemoveLevelListener(Action<uint> a)
    {
        _onLevelReached -= a;
    }

    private void OnUnlockedItemsLoaded()
    {
        uint a = 0u;
        List<uint> b = Unlocks.GetItemIds();

        for (int i = 0; i < b.Count; i++)
        {
            uint c = b[i];

            if (UnlockedItemsAccess.IsSpecialItemUnlocked(c))
            {
                uint level = Unlocks.GetUnlockLevel(c);

                if (level > a)
                {
                    a = level;
                }
            }
        }

        if (a <= 0u)
        {
            return;
        }

        _highestLevel = a;
        _onLevelReached(_highestLevel);
        _onLevelReached = new Action<uint>((_) => { });
    }
}

internal sealed class ChatWidgetBridge : IWaitForFrameworkDestruction
{
    private Action _pendingActions;
    private HUDChatWidget _widget;
    private ChatControllerBase _chatService;
    private ChatLogService _chatLog;

    public ChatWidgetBridge()
    {
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        ClearWidget();
    }

    [Inject]
    internal ChatControllerBase ChatService
    {
        private get
        {
            return _chatService;
        }
        set
        {
            _chatService = value;
        }
    }

    [Inject]
    internal ChatLogService ChatLog
    {
        private get
        {
            return _chatLog;
        }
        set
        {
            _chatLog = value;
        }
    }

    public bool IsChatAvailable()
    {
        return ChatService.IsFocusedState();
    }

    public ChatType GetChatType()
    {
        return ChatService.GetChatType();
    }

    internal void SetWidget(HUDChatWidget a)
    {
        _widget = a;

        if (_pendingActions != null)
        {
            _pendingActions();
        }

        _pendingActions = null;
    }

    internal void ClearWidget()
    {
        _widget = null;
    }

    internal void ShowMessages(ChatMessage2[] a)
    {
        ChatMessage2[] b = a;

        if (_widget != null)
        {
            _widget.ShowMessages(b, ChatService.HasActiveSession());
        }
        else
        {
            _pendingActions += delegate() { _widget.ShowMessages(b, ChatService.HasActiveSession()); };
        }
    }

    internal void ShowMessage(ChatMessage2 a)
    {
        if (_widget != null)
        {
            DisplayMessage(a, ChatService.HasActiveSession());
        }
        else
        {
            _pendingActions += delegate() { DisplayMessage(a, ChatService.HasActiveSession()); };
        }
    }

    private void DisplayMessage(ChatMessage2 a, bool b)
    {
        _widget.ShowMessage(a, b);

        if (!a.__n9d998c9db881f90503032deb())
        {
            return;
        }

        ChatLog.CountMessage(IsFromOtherSender(a));
    }

    internal void ShowMessageInScope(ChatChannel2.ChannelKind a, ChatMessage2 b, int c)
    {
        if (_widget != null)
        {
            DisplayScopedMessage(a, b, c);
        }
        else
        {
            _pendingActions += delegate() { DisplayScopedMessage(a, b, c); };
        }
    }

    private void DisplayScopedMessage(ChatChannel2.ChannelKind a, ChatMessage2 b, int c)
    {
        switch (a)
        {
            case ChatChannel2.ChannelKind.Mothership:
            case ChatChannel2.ChannelKind.Simulation:
            case ChatChannel2.ChannelKind.SinglePlayer:
                _widget.FlashTab(HUDChatWidget.ToggleType.Global);
                break;
            case ChatChannel2.ChannelKind.Platoon:
                _widget.FlashTab(HUDChatWidget.ToggleType.Platoon);
                break;
            case ChatChannel2.ChannelKind.Friend:
                switch (c)
                {
                    case 0:
                        _widget.FlashTab(HUDChatWidget.ToggleType.Friend1);
                        break;
                    case 1:
                        _widget.FlashTab(HUDChatWidget.ToggleType.Friend2);
                        break;
                    case 2:
                        _widget.FlashTab(HUDChatWidget.ToggleType.Friend3);
                        break;
                }
                break;
        }

        if (!b.__n9d998c9db881f90503032deb())
        {
            return;
        }

        ChatLog.CountMessage(IsFromOtherSender(b));
    }

    private bool IsFromOtherSender(ChatMessage2 a)
    {
        SenderMessage b = a as SenderMessage;

        if (b != null)
        {
            return !b.yyt.nkr;
        }

        return true;
    }

    internal void SendText(string a)
    {
        ChatService.SendText(a);
    }

    internal void LoadMessages()
    {
        ChatMessage2[] a = ChatService.GetVisibleMessages(null);

        if (a != null)
        {
            ShowMessages(a);
        }
    }

    internal void SetFilter(string a)
    {
        ChatService.SendSystemMessage(a);
    }

    internal void SetToggles(bool a, bool[] b)
    {
        if (_widget != null)
        {
            ApplyToggles(a, b);
        }
        else
        {
            _pendingActions += delegate() { ApplyToggles(a, b); };
        }
    }

    private void ApplyToggles(bool a, bool[] b)
    {
        _widget.SetEnabledToggles(a, b[0], b[1], b[2]);
        _widget.RefreshTabs();
        _widget.StopHiddenTabsFlashing();
    }

    internal void SetChatType(ChatType a)
    {
        ChatService.SwitchChannel(a);
    }

    internal bool IsChatTypeEnabled(ChatType a)
    {
        return ChatService.IsChannelActive(a);
    }

    internal void ToggleChat()
    {
        _widget.ChatToggle();
    }

    internal void SetActive(bool a)
    {
        bool z = a;

        if (_widget != null)
        {
            _widget.SetChatEnabled(z);
        }
        else
        {
            _pendingActions += delegate() { _widget.SetChatEnabled(z); };
        }
    }

    internal ChatChannel GetChannel()
    {
        return ChatService.GetCurrentChatTab();
    }

    internal int GetUnreadCount()
    {
        return ChatService.CountChannels();
    }

    internal int GetUnreadCount(ChatChannel2.ChannelKind a)
    {
        return ChatService.CountChannelsOfKind(a);
    }

    internal void ShowNotice(string a)
    {
        _widget.ShowNotice(a);
    }

    internal bool CanSend()
    {
        return ChatService.CanSendPrivate();
    }

    internal bool CanReceive()
    {
        return ChatService.CanSendMessage();
    }

    internal void ClearLog()
    {
        ChatLog.ClearUnseen();
    }

    internal void ShowInput()
    {
        _widget.ShowInput(true);
    }
}

internal sealed class UnlockItemRequest : ServiceRequestBase, IAnswerOnComplete<bool>, IServiceRequest<uint>, IServiceResponder, IServiceRequest, IAbstractTask, ITask
{
    private event Action<bool> _onComplete;
    private bool _isDone;
    private float _progress;
    private uint _itemId;

    public UnlockItemRequest() : base(ErrorCode2.GENERIC_FAIL)
    {
    }

    public bool isDone
    {
        get
        {
            return _isDone;
        }
    }

    private void SetDone(bool a)
    {
        _isDone = a;
    }

    public float progress
    {
        get
        {
            return _progress;
        }
    }

    private void SetProgress(float a)
    {
        _progress = a;
    }

    public uint GetItemId()
    {
        return _itemId;
    }

    private void SetItemId(uint a)
    {
        _itemId = a;
    }

    public void Inject(uint a)
    {
        SetItemId(a);
    }

    public IAbstractTask OnComplete(Action<bool> a)
    {
        _onComplete += a;
        return this;
    }

    public IServiceRequest SetAnswer(IServiceAnswer<bool> a)
    {
        answer = a;
        return this;
    }

    protected override Message BuildRequestMessage()
    {
        Message a = Message.Create(StringDecoder.GetString(28931601), new object[] { });
        a.Add(GetItemId());
        return a;
    }

    protected override void HandleResponse(Message a)
    {
        bool b = a.GetBoolean(0U);
        onSuccess = delegate()
        {
            IServiceAnswer<bool> c = answer as IServiceAnswer<bool>;
            SetDone(true);
            SetProgress(1f);

            if (c != null && c.succeed != null)
            {
                c.succeed(b);
            }

            if (_onComplete != null)
            {
                _onComplete(true);
            }
        };
    }
}
