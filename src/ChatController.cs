using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The chat of an online battle. Once the chat connection is up it loads the chat's data, opens
/// the match's channel, where the player's team talks, and selects it; the widget shows once the
/// data is in. The global tab is a lobby, local or whole-match channel.
/// </summary>
internal class ChatController : ChatControllerBase, IInjectionAware
{
    void IInjectionAware.OnDependenciesInjected()
    {
        BindEvents();
    }

    internal override bool HasActiveSession()
    {
        return CanSendMessage();
    }

    internal override void OnReadyForChat()
    {
        base.OnReadyForChat();
        IsChatVisible = true;
        ResetChatState();
        OpenDefaultChannel();
        SelectChannel(CountChannels() - 1);
    }

    protected virtual void OpenDefaultChannel()
    {
        OpenChannel(ChatChannel2.ChannelKind.Simulation, ConfigInitializer.Get("MatchChannel"), -1);
    }

    protected override void RegisterCallbacks()
    {
        base.RegisterCallbacks();
        ChatData.AddDataListener(OnChatData);
    }

    protected override void UnregisterCallbacks()
    {
        base.UnregisterCallbacks();
        ChatData.RemoveDataListener(OnChatData);
    }

    protected override void ResetGlobalChat()
    {
        SelectedIndex = -1;
    }

    protected override void SwitchToGlobal()
    {
        SelectChannel(Channels.IndexOf(Channels.First(IsGlobal)));
    }

    protected override void SwitchToTeam()
    {
        SelectChannel(Channels.IndexOf(Channels.First(IsTeam)));
    }

    protected override bool IsGlobalActive()
    {
        return Channels.Any(IsGlobal);
    }

    protected override bool IsTeamActive()
    {
        return Channels.Any(IsTeam);
    }

    protected override bool IsSimulationTeam()
    {
        return true;
    }

    private bool IsGlobal(ChatChannel2 channel)
    {
        ChatChannel2.ChannelKind kind = channel.GetKind();
        return kind == ChatChannel2.ChannelKind.Mothership || kind == ChatChannel2.ChannelKind.SinglePlayer || kind == ChatChannel2.ChannelKind.Simulation && !IsSimulationTeam();
    }

    private bool IsTeam(ChatChannel2 channel)
    {
        return channel.GetKind() == ChatChannel2.ChannelKind.Simulation && IsSimulationTeam();
    }

    private void OnChatData(Dictionary<string, string> data, string requestData)
    {
        SetVisible(IsChatVisible);
    }
}
