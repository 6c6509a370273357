using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Svelto.ServiceLayer;
using UnityEngine;
using Xunit;

public class ChatTests
{
    const string SignIn = "type Username pilot\ntype Password Sk1es-Open\nclick LoginButton\nwait 30\n";
    // The chat's command prefix and whisper command, as the hidden strings give them.
    const string Command = "28888888";
    const string Whisper = Command + "28888809 ";

    // Signs in, lands in the garage and runs the script there; the client's ignore list is not loaded yet.
    static string Garage(string script, Action setup = null)
    {
        return SceneRun.Output("login", SignIn + script, () =>
        {
            FirstBattleFlag.chatIgnores = null;
            setup?.Invoke();
        });
    }

    static int Count(string output, string part)
    {
        return Regex.Matches(output, Regex.Escape(part)).Count;
    }

    [Fact]
    public void TheGarageChatConnectsSendsAndReceivesAndAWhisperReachesOnlyItsPlayer()
    {
        string output = Garage(
            "store players.ace {\"level\": 3, \"league\": -1, \"stars\": 0, \"chat\": {\"developer\": \"false\", \"moderator\": \"false\"}}\n" +
            "as ace say hi all\nas veteran say hello pilot\n" +
            "type ChatInput hi veteran\\n\nwait 2\n" +
            "type ChatInput " + Whisper + "veteran psst\\n\nwait 2\n" +
            "as veteran whisper pilot psst back\n" +
            "type ChatInput \\n\nwait 2\n");

        SceneRun.InOrder(output, "scene mothership", "Chat log: Chat settings and 0 ignored players loaded",
            "] ace (3): hi all", "] veteran (40): hello pilot",
            "veteran got a message from pilot: hi veteran", "] pilot (12): hi veteran",
            "] [to veteran] psst", "veteran got a whisper from pilot: psst", "] [from veteran] psst back",
            "--- screen ---", "ChatLine0 [UILabel \"[", "ChatTab [UILabel \"LOCAL\"]", "GlobalTab", "Unseen [UILabel \"2\"]");
        Assert.Matches(@"Chat: \[\d\d:\d\d\] veteran \(40\): hello pilot", output);
        Assert.Contains("ace got a message from pilot: hi veteran", output);
        Assert.DoesNotContain("ace got a whisper", output);
        // The empty line sent nothing.
        Assert.Equal(1, Count(output, "veteran got a message from pilot"));
    }

    [Fact]
    public void TheSocialSignInLoadsThePlatoonWhoseChannelAndTabOpen()
    {
        string output = Garage("wait 5\n");

        SceneRun.InOrder(output, "scene mothership", "Platoon loaded: p1, led by pilot, 2 members", "28887816p1", "--- screen ---", "GlobalTab", "PlatoonTab");
        Assert.Equal(2, FriendCache.platoon.GetMemberCount());
    }

    [Fact]
    public void AOneMemberPlatoonShowsNoPlatoonTab()
    {
        string output = Garage("click GlobalTab\nwait 2\nclick PlatoonTab\nwait 2\n",
            () => Server.GameServer.Store["platoons"]["p1"]["members"].AsObject().Remove("veteran"));

        SceneRun.InOrder(output, "Platoon loaded: p1, led by pilot, 1 members", "> click PlatoonTab", "no active object named PlatoonTab");
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void APlatoonChannelsLinesReachThePlatoonsMembers()
    {
        string output = Garage("click PlatoonTab\nas veteran platoon on my way\nwait 2\ntype ChatInput rally at the north ramp\\n\nwait 2\n");

        SceneRun.InOrder(output, "] veteran (40): on my way", "veteran got a message from pilot: rally at the north ramp", "] pilot (12): rally at the north ramp");
    }

    [Fact]
    public void LeavingTheGarageLeavesItsChatRoom()
    {
        string output = Garage("click ClassicButton\nwait 200\nas veteran say in the garage's room\nwait 5\n");

        SceneRun.InOrder(output, "scene battle", "> as veteran say");
        Assert.DoesNotContain("28887120", output);
    }

    [Fact]
    public void AfterASceneChangeALineShowsOnceAndTheGarageChatNoLongerListens()
    {
        string output = Garage("click ClassicButton\nwait 300\nas veteran match flank left\nwait 5\n");

        SceneRun.InOrder(output, "scene battle", "] veteran (40): flank left\n", "--- screen ---", "Unseen [UILabel \"1\"]");
        Assert.Equal(1, Count(output, "] veteran (40): flank left\n"));
        // The battle's chat sign-in reaches no listener the garage left on the connection.
        Assert.DoesNotContain("Chat log: Chat connected", output);
    }

    [Fact]
    public void CommandsRunAndRefusedOrUnknownOnesAndPlayersAreToldInTheChat()
    {
        string output = Garage(
            "type ChatInput " + Whisper + "Pilot me\\n\n" +
            "type ChatInput " + Command + "28888809\\n\n" +
            "type ChatInput " + Command + "28888855 nobody hey\\n\nwait 2\n" +
            "type ChatInput " + Command + "dance\\n\nwait 2\n");

        // Self (any case), no target: the whisper's description; an unknown player; an unknown command.
        SceneRun.InOrder(output, "] 28888935", "] 28888817", "] [to nobody] hey", "] nobody is not online", "] Unknown command: dance");
        Assert.DoesNotContain("[to Pilot]", output);
    }

    [Fact]
    public void AnIgnoredPlayersMessagesAndWhispersStayHiddenUntilUnignored()
    {
        string output = Garage(
            "store players.pilot.ignores [\"veteran\"]\n" +
            "as veteran say muted\nas veteran whisper pilot muted too\nwait 2\n" +
            "type ChatInput " + Command + "ignore ghost\\n\nwait 2\n" +
            "type ChatInput " + Command + "unignore veteran\\n\nwait 2\n" +
            "type ChatInput " + Command + "unignore veteran\\n\nwait 2\n" +
            "as veteran say heard\nwait 2\n" +
            "type ChatInput " + Command + "ignore veteran\\n\nwait 2\n" +
            "as veteran say muted again\nwait 2\n");

        SceneRun.InOrder(output, "Chat settings and 1 ignored players loaded", "] There is no player named ghost",
            "] veteran is not ignored any more", "] veteran is not ignored", "] veteran (40): heard", "] veteran is ignored");
        Assert.DoesNotContain("): muted", output);
        Assert.DoesNotContain("] muted too", output);
        Assert.Equal(new[] { "veteran" }, Server.GameServer.Store["players"]["pilot"]["ignores"].AsArray().Select(n => (string)n));
        Assert.Equal(new[] { "veteran" }, FirstBattleFlag.chatIgnores);
    }

    [Fact]
    public void FriendAndPlatoonEventsUpdateTheCachesAndTheSocialRequestsReachTheServer()
    {
        // The sign-in loads the friends.
        string output = Garage("store players.pilot.friends [\"veteran\", \"ace\"]\nas veteran unfriend pilot\nas veteran lead\nwait 2\n", () => FriendCache.friends.Clear());

        SceneRun.InOrder(output, "Friend removed: veteran, 1 friends left", "Platoon leader is now veteran");
        Assert.Equal("ace", FriendCache.friends.Single().GetName());
        Assert.Equal("veteran", FriendCache.platoon.GetLeader());
        Assert.Equal("ace", (string)Server.GameServer.Store["players"]["pilot"]["friends"].AsArray().Single());

        // Still signed in as pilot: the status is stored and answered with a copy of the platoon; then refused outside a platoon.
        var requests = new ServiceRequestFactory();
        MachineData answered = null;
        string refused = null;
        requests.Create<IPlatoonMemberStatusRequest, PlatoonMemberStatus>(new PlatoonMemberStatus { Member = "pilot", Status = "Away" }).SetAnswer(new ServiceAnswer<MachineData>(p => answered = p)).Execute();
        var writer = new StringWriter();
        TextWriter original = Console.Out;
        Console.SetOut(writer);
        try
        {
            requests.Create<IFriendChatFailedRequest, FriendChatFailure>(new FriendChatFailure { Friend = "veteran" }).Execute();
            EngineLoop.Frame();
            Server.GameServer.Store["players"]["pilot"]["platoon"] = null;
            requests.Create<IPlatoonMemberStatusRequest, PlatoonMemberStatus>(new PlatoonMemberStatus { Member = "pilot", Status = "Ready" }).SetAnswer(new ServiceAnswer<MachineData>(p => refused = "answered", f => refused = f.errorBody)).Execute();
            EngineLoop.Frame();
        }
        finally
        {
            Console.SetOut(original);
        }
        Assert.Equal("Away", (string)Server.GameServer.Store["platoons"]["p1"]["members"]["pilot"]);
        Assert.NotNull(answered);
        Assert.NotSame(FriendCache.platoon, answered);
        Assert.Equal("pilot is in no platoon", refused);
        Assert.Contains("Social server: the friend chat of pilot with veteran failed", writer.ToString());
    }

    sealed class EventCounter : PhotonEventHandler
    {
        public int Events;

        public int GetCode()
        {
            return 5;
        }

        public void OnGamePlayerEvent(ExitGames.Client.Photon.EventData eventData)
        {
            Events++;
        }
    }

    [Fact]
    public void UnregisteringAListenerThatIsNotRegisteredKeepsTheOneThatIs()
    {
        var router = new PhotonEventRouter(null);
        var registered = new EventCounter();
        router.Register(registered);

        router.Unregister(new EventCounter());
        router.RaiseEvent(new ExitGames.Client.Photon.EventData { Code = 5 });

        Assert.Equal(1, registered.Events);
    }

    // A Pit battle's chat controller with its dependencies; it starts the chat sign-in.
    static ChatControllerBase PitChat()
    {
        var container = new Svelto.IoC.Container();
        container.Bind<ChatControllerBase>().AsSingle<PitChatController>();
        container.BindSelf<ChatWidgetBridge>();
        container.BindSelf<ChatChannelService>();
        container.BindSelf<ChatChannelList>();
        container.BindSelf<BlockList>();
        container.BindSelf<ChatPolicy>();
        container.BindSelf<ChatDataSource>();
        container.BindSelf<MessageLog>();
        container.BindSelf<ChatLogService>();
        container.Bind<IServiceRequestFactory>().AsSingle<ServiceRequestFactory>();
        container.Bind<IPlayerLevel>().AsSingle<PlayerRank>();
        container.Bind<ILeagueChangeNotifier>().AsSingle<PlayerRank>();
        container.Bind<IDispatchWorldSwitching>().AsSingle<WorldSwitchDispatcher>();
        return container.Build<ChatControllerBase>();
    }

    [Fact]
    public void ChannelTabsFollowTheirKindsAndBlockedAuthorsAreLeftOutOfAChannel()
    {
        ChatControllerBase chat = PitChat();

        ChatChannel2 first = chat.OpenChannel(ChatChannel2.ChannelKind.Friend, "rules-a", -1);
        ChatChannel2 friend = chat.OpenChannel(ChatChannel2.ChannelKind.Friend, "rules-b", -1);
        ChatChannel2 match = chat.OpenChannel(ChatChannel2.ChannelKind.Simulation, "rules-match", -1);
        chat.SelectChannel(2);
        Assert.Equal(ChatChannel.Match, chat.GetCurrentChatTab());
        // In the Pit the match's channel is the global one; there is no team.
        Assert.True(chat.IsChannelActive(ChatType.Global));
        Assert.False(chat.IsChannelActive(ChatType.Team));

        // Removing an earlier tab keeps the same channel selected.
        chat.RemoveChannel(first);
        Assert.Equal(2, chat.CountChannels());
        Assert.Same(match, chat.Channels[1]);
        Assert.Equal(ChatChannel.Match, chat.GetCurrentChatTab());
        chat.SelectChannel(0);
        Assert.Equal(ChatChannel.Friend, chat.GetCurrentChatTab());

        friend.AddMessage(new SenderMessage("veteran", 40, false, false, false, false, "hidden", false, default(ExtraSettings), 0, false));
        friend.AddMessage(new SenderMessage("ace", 3, false, false, false, false, "shown", false, default(ExtraSettings), 0, false));
        FirstBattleFlag.chatIgnores = new System.Collections.Generic.List<string> { "veteran" };
        string[] lines = chat.GetVisibleMessages(friend).OfType<SenderMessage>().Select(m => m.toString(false)).ToArray();
        FirstBattleFlag.chatIgnores = null;
        ((Svelto.Context.IWaitForFrameworkDestruction)chat).OnFrameworkDestroyed();
        // Drops the chat sign-in this controller started, so no later frame answers it.
        Server.GameServer.Reset();

        Assert.Equal(new[] { "ace (3): shown" }, lines);
        Assert.Equal(0, chat.CountChannels());
    }

    [Fact]
    public void LeavingThePlatoonOnItsTabOrWithNoTabSelectedAndSendingWithNoTabSelectedThrowNothing()
    {
        Garage("");
        ChatControllerBase chat = PitChat();
        var widget = new GameObject("Chat", typeof(HUDChatWidget)).GetComponent<HUDChatWidget>();
        T Part<T>(string name) where T : Component
        {
            var part = new GameObject(name, typeof(T)).GetComponent<T>();
            part.transform.parent = widget.transform;
            return part;
        }
        widget.serverText = new[] { Part<UILabel>("ChatLine0") };
        widget.tabText = Part<UILabel>("ChatTab");
        widget.editText = Part<ChatInput>("ChatInput");
        widget.toggles = Enumerable.Range(0, 5).Select(i => Part<UISprite>("Tab" + i).gameObject).ToArray();
        widget.GameContext = chat.ChatData;
        widget.ChatService = chat.Sender;
        chat.Sender.SetWidget(widget);
        for (int i = 0; i < 50 && !chat.CanSendMessage(); i++)
            EngineLoop.Frame();
        var platoon = new MachineData("p1", "pilot", new System.Collections.Generic.Dictionary<string, string> { { "pilot", "Ready" }, { "veteran", "Ready" } });
        try
        {
            // The platoon's tab, the last one, is selected when the platoon is left: the match's tab before it takes the selection.
            chat.OnPlatoonChanged(platoon);
            Assert.True(widget.toggles[1].activeSelf);
            chat.SwitchChannel(ChatType.Platoon);
            chat.OnPlatoonChanged(new MachineData());
            Assert.Equal(ChatChannel.Match, chat.GetCurrentChatTab());
            Assert.False(widget.toggles[1].activeSelf);

            // Removing the match's tab, the only one, leaves none selected; then the platoon comes and goes and a line is sent.
            chat.RemoveChannel(chat.Channels[0]);
            Assert.Equal(ChatChannel.Global, chat.GetCurrentChatTab());
            chat.OnPlatoonChanged(platoon);
            chat.OnPlatoonChanged(new MachineData());
            chat.SendText("anyone here");
            Assert.Equal(0, chat.CountChannels());
        }
        finally
        {
            ((Svelto.Context.IWaitForFrameworkDestruction)chat).OnFrameworkDestroyed();
            UnityEngine.Object.Destroy(widget.gameObject);
            Server.GameServer.Reset();
        }
    }

    [Fact]
    public void TheFlasherSwitchesColourOncePerPeriodWhileFlashing()
    {
        var button = new GameObject("Flasher", typeof(UIButton), typeof(UISprite)).GetComponent<UIButton>();
        ChatFlasher flasher = button.gameObject.AddComponent<ChatFlasher>();
        flasher.sprite = button;
        flasher.rate = 0.045f;
        EngineLoop.Frame();
        Color normal = button.defaultColor;

        flasher.ShouldFlash(true);
        Color[] seen = Enumerable.Range(0, 6).Select(i => { EngineLoop.Frame(); return button.defaultColor; }).ToArray();
        flasher.ShouldFlash(false);
        UnityEngine.Object.Destroy(button.gameObject);

        // 20 ms frames, a 45 ms period: the colour turns in the third and fifth frames.
        Assert.Equal(new[] { flasher.flashColor, flasher.flashColor, normal, normal, flasher.flashColor, flasher.flashColor }, seen);
        Assert.Equal(normal, button.defaultColor);
    }

    [Fact]
    public void PracticeChatStaysLocalWhileTheOnlineBattlesChatJoinsTheMatchChannel()
    {
        const string Script = "wait 20\nas veteran match hi pilot\nwait 3\ntype ChatInput hello all\\n\nwait 5\n";
        string practice = SceneRun.Output("practice", Script);
        SceneRun.InOrder(practice, "veteran could not match: Not in the channel", "Chat: [", "] pilot (12): hello all", "ChatLine0 [UILabel \"[");
        Assert.DoesNotContain("got a message", practice);

        foreach (string mode in new[] { "Normal", "Pit" })
        {
            string battle = SceneRun.Output("battle", "mode " + mode + "\n" + Script);
            SceneRun.InOrder(battle, "] veteran (40): hi pilot", "veteran got a message from pilot: hello all", "] pilot (12): hello all");
        }
    }
}
