using System;
using System.Collections.Generic;
using System.Linq;
using Svelto.IoC;
using Svelto.Context;
using Svelto.ServiceLayer;

/// <summary>
/// Base for chat controllers. It tracks the selected tab, the platoon id and the remote connection;
/// subclasses supply global and team switching. Channels and the two whisper command names are
/// released when the framework is destroyed.
/// </summary>
internal abstract class ChatControllerBase : ChatComponentBase, IWaitForFrameworkDestruction
{
    protected bool IsChatVisible;

    private string m_PlatoonId;

    private IRemoteConnection m_Connection;

    private Action m_UnbindLog;

    private bool m_IsFocused;

    // Dependencies
    [Inject] internal ChatWidgetBridge        Sender { get; set; }
    [Inject] internal ChatChannelService      ChannelService { private get; set; }
    [Inject] internal BlockList               BlockList { private get; set; }
    [Inject] internal ChatChannelList         Channels { get; set; }
    [Inject] internal WhisperService          Whispers { get; set; }
    [Inject] internal ChatPolicy              ChatPolicy { get; set; }
    [Inject] internal LobbyEventSource        LobbyEvents { private get; set; }
    [Inject] internal IServiceRequestFactory  RequestFactory { private get; set; }
    [Inject] internal IPlayerLevel            PlayerLevelSource { private get; set; }
    [Inject] internal ILeagueChangeNotifier   LeagueNotifier { private get; set; }
    [Inject] internal ChatDataSource          ChatData { get; set; }
    [Inject] internal IDispatchWorldSwitching WorldSwitching { private get; set; }
    [Inject] internal MessageLog              MessageLog { get; set; }
    // end Dependencies

    protected int SelectedIndex = -1;

    internal abstract bool HasActiveSession();
    protected abstract void ResetGlobalChat();
    protected abstract void SwitchToGlobal();
    protected abstract void SwitchToTeam();
    protected abstract bool IsGlobalActive();
    protected abstract bool IsTeamActive();
    protected abstract bool IsSimulationTeam();

    public bool IsFocusedState()
    {
        return m_IsFocused;
    }

    private void SetFocusedState( bool isFocused )
    {
        m_IsFocused = isFocused;
    }

    public virtual ChatType GetChatType()
    {
        return ChatType.Global;
    }

    protected void BindEvents()
    {
        // Toggles are pushed here so the tab bar matches the platoon and friend state before any
        // connection exists.
        Sender.SetToggles( HasPlatoon(), ChatPolicy.GetFriendTabStates() );

        LobbyEvents.AddConnectionListener( OnConnectionReady );

        // The handler is an anonymous lambda, so OnFrameworkDestroyed does not unsubscribe it.
        WorldSwitching.OnWorldJustSwitched += a => ResetChatState();
        // The same whisper handler is registered under two command names. OnFrameworkDestroyed
        // unregisters both names, so the two lists must stay in step.
        ChannelService.RegisterCommand( StringDecoder.GetString( 28888809 ), ChatChannelService.ChatChannelOptions.ChatScopeKind.Command,
            Localizer<LocalizedKey>.GetInstance().Translate( StringDecoder.GetString( 28888817 ) ), HandleWhisperCommand );
        ChannelService.RegisterCommand( StringDecoder.GetString( 28888855 ), ChatChannelService.ChatChannelOptions.ChatScopeKind.Command,
            Localizer<LocalizedKey>.GetInstance().Translate( StringDecoder.GetString( 28888857 ) ), HandleWhisperCommand );
    }

    public virtual void OnFrameworkDestroyed()
    {
        UnregisterCallbacks();
        // The connection outlives the scene, so this scene's listeners leave it.
        if ( m_Connection != null )
        {
            m_Connection.RemoveConnectedListener( OnConnected );
            m_Connection.RemoveDisconnectedListener( OnDisconnected );
            m_UnbindLog();
        }
        ResetGlobalChat();

        // ToArray takes a snapshot, because ReleaseChannel changes the collection while it is
        // being walked.
        foreach( var channel in Channels.ToArray() )
            Channels.ReleaseChannel( channel, this );

        ChannelService.UnregisterCommand( StringDecoder.GetString( 28888809 ) );
        ChannelService.UnregisterCommand( StringDecoder.GetString( 28888855 ) );
    }

    /// <summary>
    /// Broadcast, whisper and system messages are dropped unless their channel is the selected tab.
    /// A message from a blocked author is never shown. Any other message on a tab that is not
    /// selected goes to that tab's scope rather than to the log.
    /// </summary>
    public override void HandleIncomingMessage( ChatMessage2 message, object context )
    {
        if ( message is BroadcastMessage || message is WhisperMessage || message is SystemMessage )
        {
            if ( Channels.IndexOf( (ChatChannel2) context ) != SelectedIndex )
                return;
        }

        var shouldShow = false;
        if ( !( message is SenderMessage ) )
        {
            shouldShow = true;
        }
        else if ( !BlockList.IsBlocked( ( message as SenderMessage ).Author.Name ) )
        {
            shouldShow = true;
        }

        if ( shouldShow )
        {
            var channel = context as ChatChannel2;
            var channelIndex = Channels.IndexOf( channel );

            if ( channelIndex == SelectedIndex )
                DisplayMessage( message );
            else if ( channel.GetKind() == ChatChannel2.ChannelKind.Friend )
            {
                // The cast assumes every message on a friend channel is a SenderMessage; the slot
                // is looked up by author name.
                var friendSlot = ChatPolicy.GetFriendSlot( ( message as SenderMessage ).Author.Name );
                Sender.ShowMessageInScope( channel.GetKind(), message, friendSlot );
            }
            else
                Sender.ShowMessageInScope( channel.GetKind(), message, 0 );
        }
    }

    internal virtual void OnReadyForChat()
    {
        SetFocusedState( true );
    }

    // User pressed enter
    internal void SendText( string text )
    {
        // Text with the command prefix goes to the command service, without the prefix.
        if ( text.StartsWith( StringDecoder.GetString( 28888888 ) ) )
        {
            ChannelService.ExecuteCommand( text.Substring( StringDecoder.GetString( 28888888 ).Length ) );
        }
        else
        {
            PostMessage( text );
        }
    }

    // Tab pressed
    internal void SwitchChannel( ChatType type )
    {
        switch ( type )
        {
            case ChatType.Global :
                SwitchToGlobal();
                break;

            case ChatType.Team :
                SwitchToTeam();
                break;

            case ChatType.Platoon :
                SwitchToPlatoon();
                break;

            case ChatType.Friend1 :
                SelectFriend( 0 );
                break;

            case ChatType.Friend2 :
                SelectFriend( 1 );
                break;

            case ChatType.Friend3 :
                SelectFriend( 2 );
                break;
        }
    }

    // Check if tab is open
    internal bool IsChannelActive( ChatType type )
    {
        switch ( type )
        {
            case ChatType.Global :
                return IsGlobalActive();

            case ChatType.Team :
                return IsTeamActive();

            case ChatType.Platoon :
                return HasPlatoonChannel();

            case ChatType.Friend1 :
                return IsFriendOpen( 0 );

            case ChatType.Friend2 :
                return IsFriendOpen( 1 );

            case ChatType.Friend3 :
                return IsFriendOpen( 2 );

            default:
                throw new Exception( StringDecoder.GetString( 28897823 ) );
        }
    }

    internal void SendRawMessage( string text )
    {
        Sender.ShowNotice( text );
    }

    /// <summary>
    /// tabIndex is not range-checked; it must be a valid index into Channels.
    /// </summary>
    internal void SelectChannel( int tabIndex )
    {
        SelectedIndex = tabIndex;

        var channel = Channels[SelectedIndex];
        var messages = GetVisibleMessages( channel );
        Sender.ShowMessages( messages );
        Sender.SetToggles( HasPlatoon(), ChatPolicy.GetFriendTabStates() );
    }

    internal void SendSystemMessage( string text )
    {
        var message = new SystemMessage( text );
        // With no channels open, the notice is shown directly; otherwise a copy goes into every
        // channel.
        if ( Channels.GetCount() > 0 )
        {
            foreach ( var channel in Channels )
                channel.AddSystemMessage( message );
        }
        else
        {
            DisplayMessage( message );
        }
    }

    internal void RemoveChannelByName( string channelName )
    {
        var foundChannel = Channels.FirstOrDefault( channel => channel.GetName() == channelName );
        RemoveChannel( foundChannel );
    }

    /// <summary>
    /// The selected tab is read before removal; with no selection no tab is the selected one. If the
    /// removed tab was selected, the selection stays on its index, or moves to the tab before it when
    /// it was the last, and the input is shown again. If an earlier tab is removed, the selection
    /// shifts down to stay on the same channel, e.g. selected 3, remove 1, selected becomes 2.
    /// </summary>
    internal void RemoveChannel( ChatChannel2 channel )
    {
        var channelIndex = Channels.IndexOf( channel );
        var selectedTab = false;
        if ( SelectedIndex != -1 && Channels[SelectedIndex] == channel )
            selectedTab = true;

        // Remove ChatChannel
        Channels.RemoveChannel( channel );

        if ( selectedTab )
        {
            if ( SelectedIndex == Channels.GetCount() )
                SelectedIndex--;

            Sender.ShowInput();
        }
        else
        {
            if ( channelIndex < SelectedIndex )
                SelectedIndex--;
        }

        Sender.SetToggles( HasPlatoon(), ChatPolicy.GetFriendTabStates() );
    }

    internal ChatChannel2 OpenChannel( ChatChannel2.ChannelKind kind, string channelName, int id )
    {
        // Add ChatChannel
        var channel = Channels.AddChannel( kind, channelName, id );
        channel.SetOwner( this );
        Sender.SetToggles( HasPlatoon(), ChatPolicy.GetFriendTabStates() );
        return channel;
    }

    /// <summary>
    /// Returns null when there are no channels. A null channel means the selected one, or the first
    /// when nothing is selected. Messages from blocked authors are filtered out of the list that is
    /// returned.
    /// </summary>
    internal ChatMessage2[] GetVisibleMessages( ChatChannel2 channel )
    {
        if ( Channels.GetCount() > 0 )
        {
            if ( channel == null )
                channel = Channels[ SelectedIndex >= 0 ? SelectedIndex : 0 ];

            var messages = channel.GetMessages();
            messages.RemoveAll( message =>
            {
                var senderMessage = message as SenderMessage;
                return senderMessage != null && BlockList.IsBlocked( senderMessage.Author.Name );
            } );
            return messages.ToArray();
        }

        return null;
    }

    internal void AddMessageToAll( ChatMessage2 message )
    {
        foreach ( var channel in Channels )
            channel.AddMessage( message );
    }

    /// <summary>
    /// A platoon channel is opened only when there are at least 2 members. A new platoon id
    /// replaces the old channel, and leaving the platoon clears the id and removes the channel. The
    /// id is stored even for a one-member platoon, but HasPlatoon, and so the platoon tab, also needs
    /// the channel.
    /// </summary>
    internal void OnPlatoonChanged( MachineData data )
    {
        var platoonChannel = Channels.FirstOrDefault( channel => channel.GetKind() == ChatChannel2.ChannelKind.Platoon );
        if ( data.IsInPlatoon() )
        {
            var previousPlatoonId = m_PlatoonId;
            m_PlatoonId = data.GetPlatoonId();

            var openPlatoonChannel = false;
            if ( platoonChannel == null )
            {
                openPlatoonChannel = data.GetMemberCount() >= 2;
            }
            else if ( data.GetPlatoonId() != previousPlatoonId )
            {
                RemoveChannel( platoonChannel );
                openPlatoonChannel = data.GetMemberCount() >= 2;
            }

            if ( openPlatoonChannel )
            {
                m_PlatoonId = data.GetPlatoonId();
                OpenChannel( ChatChannel2.ChannelKind.Platoon, data.GetPlatoonId(), -1 );
            }
        }
        else
        {
            m_PlatoonId = null;
            if ( platoonChannel != null )
                RemoveChannel( platoonChannel );
        }
    }

    internal void SwitchToPlatoon()
    {
        SelectChannelOfKind( ChatChannel2.ChannelKind.Platoon );
    }

    internal bool HasPlatoonChannel()
    {
        return Channels.Any( channel => channel.GetKind() == ChatChannel2.ChannelKind.Platoon );
    }

    /// <summary>
    /// Maps the selected channel kind to a tab type. No selection gives Global. A simulation
    /// channel is Team or Match depending on the subclass.
    /// </summary>
    internal ChatChannel GetCurrentChatTab()
    {
        if ( SelectedIndex != -1 )
        {
            switch ( Channels[SelectedIndex].GetKind() )
            {
                case ChatChannel2.ChannelKind.Mothership:
                    return ChatChannel.Global;
                case ChatChannel2.ChannelKind.Simulation:
                    return IsSimulationTeam() ? ChatChannel.Team : ChatChannel.Match;
                case ChatChannel2.ChannelKind.SinglePlayer:
                    return ChatChannel.Match;
                case ChatChannel2.ChannelKind.Platoon:
                    return ChatChannel.Platoon;
                case ChatChannel2.ChannelKind.Friend:
                    return ChatChannel.Friend;
                default:
                    return ChatChannel.Global;
            }
        }

        return ChatChannel.Global;
    }

    internal int CountChannels() { return Channels.Count(); }
    internal int CountChannelsOfKind( ChatChannel2.ChannelKind kind ) { return Channels.Count( channel => channel.GetKind() == kind ); }
    internal bool HasChannelOfKind( ChatChannel2.ChannelKind kind ) { return Channels.Any( channel => channel.GetKind() == kind ); }

    internal bool CanSendMessage()
    {
        return m_Connection != null && m_Connection.CanSendMessages();
    }

    internal bool CanSendPrivate()
    {
        return m_Connection != null && m_Connection.CanSendPrivateMessages();
    }

    internal void SetVisible( bool visible )
    {
        IsChatVisible = visible;
        Sender.SetActive( IsChatVisible && ChatData.IsReady() );
    }

    /// <summary>
    /// Without a usable connection the user gets a localized system notice instead. Otherwise the
    /// message is sent at once, then submitted again once the player data has been fetched.
    /// </summary>
    protected virtual void PostMessage( string text )
    {
        if ( !CanSendMessage() )
        {
            SendSystemMessage( Localizer<LocalizedKey>.GetInstance().Translate( StringDecoder.GetString( 28888896 ) ) );
        }
        else
        {
            var message = new OutgoingMessage( text, false );
            PostMessage( message );
            SendWithPlayerData( text, false );
        }
    }

    protected void SendFlaggedMessage( string text )
    {
        var message = new OutgoingMessage( text, true );
        PostMessage( message );
        SendWithPlayerData( text, true );
    }

    protected void ResetChatState()
    {
        RegisterCallbacks();
        ChatData.RequestData( RequestFactory );
    }

    protected virtual void RegisterCallbacks()
    {
        ChatData.AddDataListener( OnDataReceived );
        ChatData.AddErrorListener( OnDataFailed );
    }

    protected virtual void UnregisterCallbacks()
    {
        ChatData.RemoveDataListener( OnDataReceived );
        ChatData.RemoveErrorListener( OnDataFailed );
    }

    void OnDataReceived( Dictionary<string, string> data, string requestData )
    {
        MessageLog.Add( requestData );
    }

    void OnDataFailed( string error )
    {
        MessageLog.Add( error );
    }

    /// <summary>
    /// The connected and disconnected listeners swap each other, so only one of them is registered
    /// at a time.
    /// </summary>
    void OnConnected()
    {
        Sender.SetToggles( HasPlatoon(), ChatPolicy.GetFriendTabStates() );
        m_Connection.RemoveConnectedListener( OnConnected );
        m_Connection.AddDisconnectedListener( OnDisconnected );
    }

    void OnDisconnected()
    {
        Sender.SetToggles( HasPlatoon(), ChatPolicy.GetFriendTabStates() );
        m_Connection.AddConnectedListener( OnConnected );
        m_Connection.RemoveDisconnectedListener( OnDisconnected );
    }

    void SendWithPlayerData( string text, bool isFlagged )
    {
        FetchPlayerData( response =>
        {
            var playerLevel = (int) PlayerLevelSource.GetPlayerLevel();

            // uint.MaxValue marks a player with no league game. The unchecked cast below turns it
            // into -1 before it becomes ExtraSettings.
            uint league;
            if( LeagueNotifier.HasPlayedAnyLeagueGame() )
                league = LeagueNotifier.GetCurrentLeague();
            else
                league = uint.MaxValue;

            var playerLeague = (ExtraSettings) (int) league;
            var playerStars = LeagueNotifier.GetCurrentStars();
            var message = new ExtendedSettings( ChatMessage2.CreateLocalSender(),
                                                playerLevel,
                                                false,
                                                response.HasPremium,
                                                response.IsDeveloper,
                                                response.IsModerator,
                                                text,
                                                isFlagged,
                                                playerLeague,
                                                (int) playerStars,
                                                false );

            // This runs in an asynchronous callback, so the selection is checked again here.
            if ( SelectedIndex != -1 )
                Channels[SelectedIndex].SubmitPlayerMessage( message );
        } );
    }

    void PostMessage( OutgoingMessage message )
    {
        if ( SelectedIndex != -1 )
            Channels[SelectedIndex].Send( message );
        Sender.ClearLog();
    }

    void SelectChannelOfKind( ChatChannel2.ChannelKind kind )
    {
        SelectChannel( Channels.IndexOf( Channels.First( channel => channel.GetKind() == kind ) ) );
    }

    void SelectFriend( int idx )
    {
        var friendName = ChatPolicy.GetFriendName( idx );
        var friendChannel = Channels.FirstOrDefault( channel => channel.GetName() == friendName );
        if ( friendChannel != null )
            SelectChannel( Channels.IndexOf( friendChannel ) );
    }

    bool IsFriendOpen( int idx )
    {
        return ChatPolicy.IsFriendSlotOpen( idx );
    }

    /// <summary>
    /// The self-whisper check compares case-insensitively and runs before the empty check.
    /// Returning false leaves a whisper with no target or no text unhandled.
    /// </summary>
    bool HandleWhisperCommand( string command )
    {
        string target, text;
        ChatChannelService.ParseWhisper( command, out target, out text );

        if ( target.ToLower() == ConnectionManager.GetInstance().GetUserName().ToLower() )
        {
            SendSystemMessage( Localizer<LocalizedKey>.GetInstance().Translate( StringDecoder.GetString( 28888935 ) ) );
            return true;
        }

        if ( string.IsNullOrEmpty( target ) || string.IsNullOrEmpty( text ) )
            return false;

        SendWhisper( target, text );
        return true;
    }

    void SendWhisper( string target, string text )
    {
        var whisper = new WhisperMessage( target, text );
        Whispers.Send( whisper );
    }

    void DisplayMessage( ChatMessage2 message )
    {
        Sender.ShowMessage( message );
    }

    /// <summary>
    /// On failure the callback still runs, with every flag false, so the message is sent without
    /// premium, developer or moderator marks, and the error is reported.
    /// </summary>
    void FetchPlayerData( Action<ServiceResponse> onResponse )
    {
        RequestFactory.Create<DataFetchRequest>()
            .SetAnswer( new ServiceAnswer<ServiceResponse>( onResponse, behaviour =>
            {
                onResponse( new ServiceResponse( false, false, false ) );
                ReportServiceError( behaviour );
            } ) )
            .Execute();
    }

    void ReportServiceError( ServiceBehaviour behaviour )
    {
        ErrorReporter.Report( behaviour.errorTitle, behaviour.errorBody, null, null );
        Utility.Console.LogError( behaviour.errorTitle + StringDecoder.GetString( 28898426 ) + behaviour.errorBody );
    }

    protected bool HasPlatoon()
    {
        return m_PlatoonId != null && HasPlatoonChannel();
    }

    void OnConnectionReady( IRemoteConnection connection )
    {
        // The connection is stored before OnReadyForChat runs, so CanSendMessage works from there
        // on.
        m_Connection = connection;
        m_Connection.AddConnectedListener( OnConnected );
        m_UnbindLog = ChatConnectionBinder.Bind( connection, MessageLog );
        OnReadyForChat();
    }
}
