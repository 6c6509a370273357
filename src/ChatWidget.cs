/*
 * Base behaviour for an on-screen chat box. It lays out the newest cached messages in a fixed set
 * of labels, fades old ones, resizes a background to fit them, and shows a tab caption for the
 * current channel. Its data comes from two injected services. OnDependenciesInjected must run
 * after injection, because it reads the enabled state, records the first label's height and the
 * background padding, and builds the caption. Subclasses drive display and input through
 * DisplayMessageLog, ProcessEditText and the force-focus flag.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;


public abstract class ChatWidget : MonoBehaviour
{
    /// <summary>
    /// Messages are read from the end, so the last element is treated as the newest and goes to
    /// label 0.
    /// </summary>
    internal List<ChatMessage2> MessageLogCached;
    Dictionary<ChatChannel, string> tabText_Base;

    public UILabel[] serverText;
    public UILabel tabText;
    public ChatInput editText;
    public UISprite serverTextBackground;
    public UIPanel panel;

    ChatDataSource _gameContext;

    [Svelto.IoC.Inject]
    internal ChatDataSource GameContext
    {
        private get
        {
            return _gameContext;
        }
        set
        {
            _gameContext = value;
        }
    }
    ChatWidgetBridge _chatService;

    [Svelto.IoC.Inject]
    internal ChatWidgetBridge ChatService
    {
        get
        {
            return _chatService;
        }
        set
        {
            _chatService = value;
        }
    }

    internal string commandString;

    protected bool _hideQueued = false;

    protected bool _multilineMode;
    protected float _maxMessageAge;
    float _originalY;
    float _backgroundPadding;
    protected bool mouseWasLocked = false;

    protected bool _chatSelected;
    protected bool _chatEnabled;

    bool _isForceFocusQueued = false;

    protected bool _forceFocusQueued { get { return _isForceFocusQueued; } }

    void SetForceFocusQueued(bool queued)
    {
        _isForceFocusQueued = queued;
    }

    protected ChatWidget()
    {
        MessageLogCached = new List<ChatMessage2>();

        // Maps each channel to its caption; Local and Lobby both use the LOCAL text, and any
        // channel missing here falls back to LOBBY in RefreshTabText.
        tabText_Base = new Dictionary<ChatChannel, string>()
        {
            { ChatChannel.Local, Localizer<LocalizedKey>.GetInstance().Translate("LOCAL") },
            { ChatChannel.Lobby, Localizer<LocalizedKey>.GetInstance().Translate("LOCAL") },
            { ChatChannel.Server, Localizer<LocalizedKey>.GetInstance().Translate("SERVER") },
            { ChatChannel.Team, Localizer<LocalizedKey>.GetInstance().Translate("TEAM") },
            { ChatChannel.Clan, Localizer<LocalizedKey>.GetInstance().Translate("CLAN") },
        };

        commandString = Localizer<LocalizedKey>.GetInstance().Translate("/commands");

        // With the age limit this large, timeToHide is never reached, so nothing fades unless a
        // subclass lowers it.
        _maxMessageAge = float.MaxValue;
    }

    protected void OnDependenciesInjected()
    {
        SetEnabledState(GameContext.isChatWidgetEnabled());

        // The starting Y is read from the first label; with no labels it stays 0.
        if (serverText.Length > 0)
        {
            _originalY = serverText[0].transform.localPosition.y;
        }
        if (serverTextBackground != null)
        {
            // The padding is the vertical gap between the first label and the background; it is
            // added twice when the background is sized.
            _backgroundPadding = _originalY - serverTextBackground.transform.localPosition.y;
        }

        RefreshTabText ();
    }

    void OnDestroy()
    {
        if (ChatService != null)
            ChatService.ClearWidget ();
    }

    /// <summary>
    /// The flag is set one frame later through a coroutine. StartCoroutine needs the GameObject to
    /// be active, so this does nothing while SetEnabledState(false) has it deactivated.
    /// </summary>
    protected void ForceFocus()
    {
        StartCoroutine(FocusChat(() => { SetForceFocusQueued(true); }));
    }

    protected void ClearForceFocus()
    {
        SetForceFocusQueued(false);
    }

    System.Collections.IEnumerator FocusChat(Action _focusChat)
    {
        yield return null;
        _focusChat();
    }

    protected virtual void ProcessEditText(String text)
    {
        // Empty input is ignored and left in the field. Otherwise the text is either sent or, when
        // ChatRules reports no edit text, replaced by a system message with the localized command
        // list; then the field is cleared.
        if (text.Length > 0)
        {
            if (ChatRules.hasEditText())
                sendMessage(text);
            else
                sendCommandHelper();

            editText.value = String.Empty;
        }
    }

    void sendMessage(String text)
    {
        ChatService.SendText (text);
    }

    void sendCommandHelper()
    {
        ChatService.SendSystemMessage (commandString);
    }

    protected void DisplayMessageLog(bool showTimeStamp)
    {
        // Labels are taken from index 0 and messages from the newest backward, and each label is
        // placed at the running Y. For example, labels of printed height 20 and 30 starting at Y 0
        // sit at 0 and 20, and the next one sits at 50. The second loop blanks the labels beyond
        // the message count, or all of them when the log is empty.
        float currentY = _originalY;
        int index = 0;
        if (MessageLogCached.Count > 0)
        {
            for (; index < serverText.Length; index++)
            {
                if (index >= MessageLogCached.Count)
                    break;
                ChatMessage2 M = MessageLogCached[MessageLogCached.Count - (index+1)];
                String text = M.toString(showTimeStamp);
                UILabel uilabel = serverText[index];
                var uilabelPosition = uilabel.transform.localPosition;
                uilabelPosition.y = currentY;
                uilabel.transform.localPosition = uilabelPosition;

                uilabel.text = text;
                currentY += uilabel.printedSize.y;
            }
        }

        for (; index < serverText.Length; index++)
        {
            serverText[index].text = String.Empty;
        }
    }

    protected virtual void Update()
    {
        updateMessagesVisibility();
    }

    void updateMessagesVisibility()
    {
        // A message stays opaque until it is half a second short of the maximum age. With
        // _maxMessageAge 10, a message aged 9.75 is 0.25 into fading; scaled, that is 0.5, then
        // 0.15, which is taken off its alpha this frame. The subtraction repeats every frame, and
        // selecting chat resets every shown label to 1.
        float timeToHide = _maxMessageAge - .5f;//seconds
        int index;
        float currentY = _originalY;
        UILabel uilabel;
        for (index = 0; index < serverText.Length; index++)
        {
            uilabel = serverText[index];
            if(index > (MessageLogCached.Count - 1))
                break;
            float currentAge = Time.time - MessageLogCached[MessageLogCached.Count - 1 - index].sentTime;
            if (_chatSelected || currentAge <= timeToHide)
            {
                uilabel.alpha = 1;
                currentY += uilabel.printedSize.y;
                continue;
            }
            float timeIntoFading = currentAge - timeToHide;

            float scaledTimeIntoFading = timeIntoFading / .5f;
            scaledTimeIntoFading *= .3f;

            uilabel.alpha -= scaledTimeIntoFading;
            // Labels that have faded out no longer add to the background height.
            if (uilabel.alpha > 0)
                currentY += uilabel.printedSize.y;
        }

        if (serverTextBackground != null)
        {
            float msgHeight = currentY - _originalY;
            // The background keeps its current drawn x extent; only the other dimension changes.
            // It becomes the summed label height plus padding on both sides, and is never smaller
            // than border z plus w.
            int texHeight = (int)(serverTextBackground.drawingDimensions.z - serverTextBackground.drawingDimensions.x);
            int totalHeight = (int)(msgHeight + _backgroundPadding*2);
            // Minimum size is the border
            if (totalHeight < serverTextBackground.border.z + serverTextBackground.border.w)
                totalHeight = (int)(serverTextBackground.border.z + serverTextBackground.border.w);
            serverTextBackground.SetDimensions(texHeight, totalHeight);
        }
    }

    internal void RefreshTabText()
    {
        string tabStr = string.Empty;
        // Before the bridge is injected, nothing happens and the caption stays as it is.
        if (ChatService != null)
        {
            ChatChannel chatType = ChatService.GetChannel();
            string clanName = GameContext.userClanName ();

            // If sending is allowed the caption is LOCAL; if receiving is not, it is LOBBY.
            // Otherwise, Local with no clan name shows LOCAL, or the full user name when there are
            // unread messages. Every other case uses the channel caption plus a suffix: Team with
            // nothing unread becomes TEAM (LOCAL), and /teamchat TEAM (LOCAL) when
            // ShouldShowTabPrefix holds.
            if (ChatService.CanSend())
            {
                tabStr = Localizer<LocalizedKey>.GetInstance().Translate("LOCAL");
            }
            else if (!ChatService.CanReceive())
            {
                tabStr = Localizer<LocalizedKey>.GetInstance().Translate("LOBBY");
            }
            else
            {
                if (chatType == ChatChannel.Local && clanName == "")
                {
                    if (ChatService.GetUnreadCount() == 0)
                        tabStr = Localizer<LocalizedKey>.GetInstance().Translate("LOCAL");
                    else
                        tabStr = GameContext.userNameFull (clanName);
                }
                else
                {
                    if (tabText_Base.ContainsKey(chatType))
                        tabStr = tabText_Base[chatType];
                    else
                        tabStr = Localizer<LocalizedKey>.GetInstance().Translate("LOBBY");

                    if (ChatService.GetUnreadCount() == 0)
                    {
                        tabStr = tabStr + " (" + Localizer<LocalizedKey>.GetInstance().Translate("LOCAL") + ")";
                    }
                    else if (chatType == ChatChannel.Local)
                    {
                        string localTag = GameContext.userNameFull (clanName);
                        if (localTag.Length > 0)
                            tabStr = tabStr + " (" + localTag + ")";
                    }
                }

                if (ShouldShowTabPrefix())
                    tabStr = "/teamchat " + tabStr;
            }

            tabText.text = tabStr;
        }
    }

    protected virtual bool ShouldShowTabPrefix()
    {
        // True when more than one message is unread or team chat is enabled.
        return (ChatService.GetUnreadCount() > 1 || ChatService.IsChatTypeEnabled(ChatType.Team));
    }

    /// <summary>
    /// Each channel goes from 0–1 to a two-digit uppercase hex byte, and alpha is ignored; (1, 0,
    /// 0.2) gives FF0033.
    /// </summary>
    String toHexString(Color cc)
    {
        StringBuilder color = new StringBuilder();
        color.Append(Mathf.RoundToInt(cc.r * 255f).ToString("X2"));
        color.Append(Mathf.RoundToInt(cc.g * 255f).ToString("X2"));
        color.Append(Mathf.RoundToInt(cc.b * 255f).ToString("X2"));
        return color.ToString();
    }

    bool fromHexString(String _color, ref Color outColor)
    {
        bool result = false;
        // Exactly six characters are required, so a leading # fails. On success the channels are
        // set to byte/255 (FF0033 gives 1, 0, 0.2) and alpha is untouched; on failure outColor
        // keeps its value.
        if (_color.Length == 6)
        {
            uint r = 0, g = 0, b = 0;
            string rr = _color.Substring(0, 2), gg = _color.Substring(2, 2), bb = _color.Substring(4, 2);
            if (uint.TryParse(rr, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out r)
                && uint.TryParse(gg, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out g)
                && uint.TryParse(bb, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out b)
                && r <= 255 && g <= 255 && b <= 255)
            {
                outColor.r = ((float)r / 255f);
                outColor.g = ((float)g / 255f);
                outColor.b = ((float)b / 255f);
                result = true;
            }
        }
        return result;
    }

    internal void SetEnabledState(bool enable)
    {
        _chatEnabled = enable;
        // Deactivating the GameObject also stops Update, so messages neither fade nor resize while
        // chat is disabled.
        gameObject.SetActive(enable);
        RefreshTabText ();
    }

    internal bool IsChatEnabled()
    {
        return _chatEnabled;
    }
}
