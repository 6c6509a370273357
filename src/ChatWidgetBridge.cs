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

    internal void SetWidget(HUDChatWidget widget)
    {
        _widget = widget;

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

    internal void ShowMessages(ChatMessage2[] messages)
    {
        if (_widget != null)
        {
            _widget.ShowMessages(messages, ChatService.HasActiveSession());
        }
        else
        {
            _pendingActions += delegate() { _widget.ShowMessages(messages, ChatService.HasActiveSession()); };
        }
    }

    internal void ShowMessage(ChatMessage2 message)
    {
        if (_widget != null)
        {
            DisplayMessage(message, ChatService.HasActiveSession());
        }
        else
        {
            _pendingActions += delegate() { DisplayMessage(message, ChatService.HasActiveSession()); };
        }
    }

    private void DisplayMessage(ChatMessage2 message, bool hasActiveSession)
    {
        _widget.ShowMessage(message, hasActiveSession);

        if (!message.IsLive())
        {
            return;
        }

        ChatLog.CountMessage(IsFromOtherSender(message));
    }

    internal void ShowMessageInScope(ChatChannel2.ChannelKind kind, ChatMessage2 message, int friendSlot)
    {
        if (_widget != null)
        {
            DisplayScopedMessage(kind, message, friendSlot);
        }
        else
        {
            _pendingActions += delegate() { DisplayScopedMessage(kind, message, friendSlot); };
        }
    }

    private void DisplayScopedMessage(ChatChannel2.ChannelKind kind, ChatMessage2 message, int friendSlot)
    {
        switch (kind)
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
                switch (friendSlot)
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

        if (!message.IsLive())
        {
            return;
        }

        ChatLog.CountMessage(IsFromOtherSender(message));
    }

    private bool IsFromOtherSender(ChatMessage2 message)
    {
        SenderMessage senderMessage = message as SenderMessage;

        if (senderMessage != null)
        {
            return !senderMessage.Sender.IsLocalPlayer;
        }

        return true;
    }

    internal void SendText(string text)
    {
        ChatService.SendText(text);
    }

    internal void LoadMessages()
    {
        ChatMessage2[] messages = ChatService.GetVisibleMessages(null);

        if (messages != null)
        {
            ShowMessages(messages);
        }
    }

    internal void SendSystemMessage(string text)
    {
        ChatService.SendSystemMessage(text);
    }

    internal void SetToggles(bool hasPlatoon, bool[] friendTabs)
    {
        if (_widget != null)
        {
            ApplyToggles(hasPlatoon, friendTabs);
        }
        else
        {
            _pendingActions += delegate() { ApplyToggles(hasPlatoon, friendTabs); };
        }
    }

    private void ApplyToggles(bool hasPlatoon, bool[] friendTabs)
    {
        _widget.SetEnabledToggles(hasPlatoon, friendTabs[0], friendTabs[1], friendTabs[2]);
        _widget.RefreshTabs();
        _widget.StopHiddenTabsFlashing();
    }

    internal void SetChatType(ChatType chatType)
    {
        ChatService.SwitchChannel(chatType);
    }

    internal bool IsChatTypeEnabled(ChatType chatType)
    {
        return ChatService.IsChannelActive(chatType);
    }

    internal void ToggleChat()
    {
        _widget.ChatToggle();
    }

    internal void SetActive(bool active)
    {
        if (_widget != null)
        {
            _widget.SetChatEnabled(active);
        }
        else
        {
            _pendingActions += delegate() { _widget.SetChatEnabled(active); };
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

    internal int GetUnreadCount(ChatChannel2.ChannelKind kind)
    {
        return ChatService.CountChannelsOfKind(kind);
    }

    internal void ShowNotice(string notice)
    {
        _widget.ShowNotice(notice);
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
