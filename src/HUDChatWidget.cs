using System.Collections.Generic;
using Svelto.IoC;
using UnityEngine;

/// <summary>
/// The chat widget of the garage and the battle HUD: it shows what the chat bridge hands it, sends
/// what is submitted in its input and shows a tab (toggles: Global, Platoon, Friend1 to Friend3)
/// for each channel open. A tab whose channel gets a message while another is selected flashes
/// until it is selected; the chat's flasher blinks for unseen messages.
/// </summary>
internal sealed class HUDChatWidget : ChatWidget, IInjectionAware
{
    public GameObject[] toggles;
    public ChatFlasher flasher;

    [Inject] internal ChatLogService ChatLog { private get; set; }

    void IInjectionAware.OnDependenciesInjected()
    {
        OnDependenciesInjected();
        ChatLog.SetFlasher(flasher);
        ChatService.SetWidget(this);
    }

    /// <summary>
    /// The input's submit.
    /// </summary>
    public void OnSubmit()
    {
        ProcessEditText(editText.value);
    }

    /// <summary>
    /// A tab's click: its channel is selected and its flashing stops.
    /// </summary>
    public void SelectTab(ToggleType toggle)
    {
        Flash(toggle, false);
        ChatService.SetChatType(toggle == ToggleType.Global ? ChatType.Global : toggle == ToggleType.Platoon ? ChatType.Platoon : ChatType.Friend1 + (toggle - ToggleType.Friend1));
    }

    public void ShowMessages(ChatMessage2[] messages, bool hasActiveSession)
    {
        MessageLogCached = new List<ChatMessage2>(messages);
        DisplayMessageLog(hasActiveSession);
    }

    /// <summary>
    /// A new line, also written to the log.
    /// </summary>
    public void ShowMessage(ChatMessage2 message, bool hasActiveSession)
    {
        Utility.Console.Log("Chat: " + message.toString(hasActiveSession));
        MessageLogCached.Add(message);
        DisplayMessageLog(hasActiveSession);
    }

    public void FlashTab(ToggleType toggle)
    {
        Flash(toggle, true);
    }

    public void SetEnabledToggles(bool platoon, bool friend1, bool friend2, bool friend3)
    {
        bool[] shown = { true, platoon, friend1, friend2, friend3 };
        for (int i = 0; i < toggles.Length; i++)
        {
            toggles[i].SetActive(shown[i]);
        }
    }

    public void RefreshTabs()
    {
        RefreshTabText();
    }

    /// <summary>
    /// A hidden tab stops flashing: its channel went with it.
    /// </summary>
    public void StopHiddenTabsFlashing()
    {
        for (int i = 0; i < toggles.Length; i++)
        {
            if (!toggles[i].activeSelf)
            {
                Flash((ToggleType)i, false);
            }
        }
    }

    public void ChatToggle()
    {
        _chatSelected = !_chatSelected;
    }

    public void SetChatEnabled(bool active)
    {
        SetEnabledState(active);
    }

    public void ShowNotice(string notice)
    {
        ShowMessage(new SystemMessage(notice), true);
    }

    public void ShowInput(bool show)
    {
        editText.gameObject.SetActive(show);
    }

    private void Flash(ToggleType toggle, bool flash)
    {
        ChatFlasher tabFlasher = toggles[(int)toggle].GetComponent<ChatFlasher>();
        if (tabFlasher != null)
        {
            tabFlasher.ShouldFlash(flash);
        }
    }

    internal enum ToggleType
    {
        Global,
        Platoon,
        Friend1,
        Friend2,
        Friend3
    }
}
