using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Simulation;
using Simulation.Pit;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;
using Xunit;

public class BattleTests
{
    static readonly string[] Stages = { "SetUpContainerForContext", "SetupNetworkContainerForContext", "SetupTickablesForContext",
        "SetUpEntitySystemForContext", "BuildGameObjects", "BuildClassesForContext" };

    static string[] StagesOf(string root, params string[] after)
    {
        var parts = new List<string>();
        foreach (string stage in Stages)
        {
            parts.Add(root + ": " + stage);
        }
        parts.AddRange(after);
        return parts.ToArray();
    }

    // A root set up as its context does, in the game mode the lobby chose, and the container it filled.
    internal static IContainer SetUp(MainSimulation root, GameModeType mode = GameModeType.Normal)
    {
        Server.GameServer.Reset();
        EngineLoop.Unload(true);
        GameModeProvider.SetGameModeType(mode);
        root.OnContextCreated(new GameObject("Context").AddComponent<UnityContext>());
        return (IContainer)typeof(MainSimulation).GetField("container", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(root);
    }

    [Fact]
    public void AnOnlineBattleRunsItsStagesInOrderAndStartsTheRoundWhenTheIntroCountdownEnds()
    {
        string intro = SceneRun.Output("battle", "wait 100\n");
        string output = SceneRun.Output("battle", "wait 200\nkey Space 10\n");

        SceneRun.InOrder(intro, StagesOf("MainSimulationMultiplayer", "Intro: the round starts in 3 s"));
        Assert.DoesNotContain("Intro closed", intro);
        SceneRun.InOrder(output, StagesOf("MainSimulationMultiplayer", "Intro closed", "Game server: pilot joined the Normal room in slot 0",
            "Round started: Normal, player 0 in slot 0", "Local player 0 (pilot) spawns at (20.0, 0.0, 30.0)", "> key Space 10",
            "Game server got OnPlayerInputChanged from pilot", "Teleported in: 289168570 at (20.0, 0.0, 30.0)"));
    }

    [Fact]
    public void EachModeBindsItsOwnClassesAndAnUnknownModeStopsAtTheEntityStage()
    {
        foreach (string mode in new[] { "Ranked", "ClassicMode", "Pit" })
        {
            string output = SceneRun.Output("battle", "mode " + mode + "\nwait 200\n");
            SceneRun.InOrder(output, StagesOf("MainSimulationMultiplayer", "Round started: " + mode, "Local player 0 (pilot) spawns"));
        }

        IContainer normal = SetUp(new MainSimulationMultiplayer(), GameModeType.Ranked);
        Assert.IsType<NormalIPauseMenuController>(normal.Build<IPauseMenuController>());
        Assert.IsType<PlayerBase>(normal.Build<PlayerBase>());
        Assert.IsType<ActionCallbacks>(normal.Build<IActionCallbacks>());
        Assert.IsType<ClassicIPauseMenuController>(SetUp(new MainSimulationMultiplayer(), GameModeType.ClassicMode).Build<IPauseMenuController>());
        IContainer pit = SetUp(new MainSimulationMultiplayer(), GameModeType.Pit);
        Assert.IsType<PitIPauseMenuController>(pit.Build<IPauseMenuController>());
        Assert.IsType<PitPlayerBase>(pit.Build<PlayerBase>());
        Assert.IsType<PitActionCallbacks>(pit.Build<IActionCallbacks>());

        string unknown = SceneRun.Output("battle", "mode 9\nwait 200\n");
        SceneRun.InOrder(unknown, "MainSimulationMultiplayer: SetUpEntitySystemForContext", "nothing is bound to IPauseMenuController");
        Assert.DoesNotContain("BuildGameObjects", unknown);
        Assert.DoesNotContain("Round started", unknown);
    }

    [Fact]
    public void TheLocalRobotsNanoBeamHasItsCrosshairInBattle()
    {
        string output = SceneRun.Output("battle", "store players.pilot.currentGarage 2\nwait 300\n");

        SceneRun.InOrder(output, "--- screen ---", "  Crosshair [CrosshairWidget]", "    RangeIndicator", "    NanoBeamCrosshair(Clone)");
    }

    [Fact]
    public void AnotherPlayersShotIsReplayedInBattle()
    {
        string output = SceneRun.Output("battle", "store players.pilot.currentGarage 2\nwait 250\nas veteran join\nwait 60\nas veteran fire 1 1 1\nwait 5\n");

        SceneRun.InOrder(output, "> as veteran fire 1 1 1", "Rail gun of 289168571 fires from (-19.0, 1.8, -28.5), replayed");
    }

    [Fact]
    public void APracticeBattleUsesTheAIBindingsAndStartsWithoutTheGameServer()
    {
        string output = SceneRun.Output("practice", "wait 200\n");

        SceneRun.InOrder(output, StagesOf("MainSimulationSinglePlayerAI", "Intro closed", "Practice round started",
            "Local player 0 (pilot) spawns at (0.0, 0.0, 0.0)", "Teleported in: 289168570 at (0.0, 0.0, 0.0)"));
        Assert.DoesNotContain("Game server", output);
        IContainer practice = SetUp(new MainSimulationSinglePlayerAI());
        Assert.IsType<AIPauseMenuController>(practice.Build<IPauseMenuController>());
        Assert.IsType<AIActionCallbacks>(practice.Build<IActionCallbacks>());
        Assert.IsType<AIServiceRequestFactory>(practice.Build<IServiceRequestFactory>());
    }

    [Fact]
    public void TheCountdownRunsDownToZeroAndStopsWhileItsListenersHearEveryTick()
    {
        var countdown = new CountdownTicker();
        var heard = new List<float>();
        countdown.AddTickListener(heard.Add);
        countdown.SetTime(1f);
        countdown.Tick(0.5f);
        countdown.Start();
        countdown.Tick(0.25f);
        countdown.Tick(1f);
        countdown.SetTime(2f);
        countdown.Tick(0.5f);

        Assert.Equal(new[] { 1f, 0.75f, 0f, 2f }, heard);
        Assert.Equal(2f, countdown.GetTime());
    }

    [Fact]
    public void PingsReachTheirListenersAndTheMapModeSwitchIsRaised()
    {
        var hub = SetUp(new MainSimulationSinglePlayerAI()).Build<PingEventHub>();
        var heard = new List<string>();
        System.Action<Vector3, PingType, int> first = (at, type, player) => heard.Add("first " + at + " " + player);
        hub.AddListener(first);
        hub.AddListener((at, type, player) => heard.Add("second " + player));
        hub.Raise(new Vector3(1f, 0f, 2f), (PingType)0, 3);
        hub.RemoveListener(first);
        hub.Raise(Vector3.zero, (PingType)0, 4);

        var mapMode = new MapModeComponent();
        mapMode.OnSwitch += mode => heard.Add("mode " + (int)mode);
        mapMode.SwitchMode((MMode)1);

        Assert.Equal(new[] { "first (1.0, 0.0, 2.0) 3", "second 3", "second 4", "mode 1" }, heard);
    }

    [Fact]
    public void ThePlayerLabelWaitsForThePlayersRobotAndShowsItsNameWithItsMarkupEscaped()
    {
        IContainer practice = SetUp(new MainSimulationSinglePlayerAI());
        var robot = new GameObject("Robot");
        var label = new GameObject("Label").AddComponent<UILabel>();
        IEnumerator update = ((PlayerLabelUpdater)practice.Build<InjectableBehaviour>()).UpdateLabel(robot, label);

        Assert.True(update.MoveNext());
        practice.Build<BattleServices>().SetPlayerName(5, "[ff0000]ace");
        practice.Build<ActorIndexer>().SetActorId(TargetType.Player, 2, 5);
        practice.Build<PlayerSceneRegistry>().Add(TargetType.Player, 2, robot);
        Assert.False(update.MoveNext());
        Assert.Equal("[[]ff0000]ace", label.text);
    }

    [Fact]
    public void ADisconnectedPlayersRobotGoesUnlessThePlayerIsStillConnected()
    {
        IContainer practice = SetUp(new MainSimulationSinglePlayerAI());
        var stayed = new GameObject("Stayed");
        var left = new GameObject("Left");
        practice.Build<ActorIndexer>().SetActorId(TargetType.Player, 0, 5);
        practice.Build<ActorIndexer>().SetActorId(TargetType.Player, 1, 6);
        practice.Build<PlayerSceneRegistry>().Add(TargetType.Player, 0, stayed);
        practice.Build<PlayerSceneRegistry>().Add(TargetType.Player, 1, left);
        practice.Build<BaseStatus>().RegisterTarget(TargetType.Player, 5);

        practice.Build<EventBus>().PlayerDisconnected(5);
        practice.Build<EventBus>().PlayerDisconnected(6);
        EngineLoop.Frame();

        Assert.True(stayed != null);
        Assert.True(left == null);
    }

    [Fact]
    public void MatchStatsReportTheOpponentsShareOfTheDestructionsOnlyWithinTheTrackedGames()
    {
        string Report(int trackedGames, System.Action<EventBus> destructions)
        {
            var root = new MainSimulationMultiplayer();
            IContainer battle = SetUp(root);
            Server.GameServer.Store["battle"]["trackedGames"] = trackedGames;
            Dictionary<string, object> response;
            Server.GameServer.SignIn("pilot", "Sk1es-Open", out response);
            var connect = (Dictionary<string, object>)response["PlayerIOConnect"];
            ConnectionManager.GetInstance().AuthenticateWithToken((string)connect["type"], (string)connect["token"], client => { }, error => { });
            battle.Build<BaseStatus>().SetLocalPlayerId(1);
            TextWriter original = System.Console.Out;
            var output = new StringWriter();
            System.Console.SetOut(output);
            try
            {
                root.OnContextInitialized();
                for (int i = 0; i < 5; i++)
                {
                    EngineLoop.Frame();
                }
                destructions(battle.Build<EventBus>());
                battle.Build<MatchStatsReporter>().ReportRoundEnd(true);
            }
            finally
            {
                System.Console.SetOut(original);
            }
            return output.ToString();
        }

        // pilot has played one game, so this is the second: three opponents and the player destroyed give 75.
        string second = Report(3, events => { events.MachineDestroyed(2, 1); events.MachineDestroyed(3, 1); events.MachineDestroyed(1, 2); events.MachineDestroyed(4, 1); });
        Assert.Contains("Analytics match stats: Normal game 2, score 75", second);
        Assert.Contains("Analytics match stats: Normal game 2, score 0", Report(2, events => events.PlayerDestroyed()));
        Assert.Contains("Analytics match stats: Normal game 2, score 50", Report(2, events => { }));
        Assert.DoesNotContain("Analytics match stats", Report(1, events => events.MachineDestroyed(2, 1)));
    }
}
