using System;
using Svelto.Context;
using Svelto.IoC;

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

        if (!a.IsLive())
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

        if (!b.IsLive())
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
            return !b.Sender.IsLocalPlayer;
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
