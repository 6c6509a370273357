using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Svelto.IoC;
using Xunit;

public class OverlayTelemetryTests
{
    sealed class Sources : IPlayerHealthService, ICharacterEventsSource, IPlayerAttackEvents, IGameEventsSource, IPauseMenuController
    {
        public Action<int, int, int, TargetType> healthChanged = delegate { };
        public Action<int, int> killed = delegate { };
        public float healthLeft = 1f;
        public void OnPlayerHealthChanged(Action<int, int, int, TargetType> listener) { healthChanged += listener; }
        public void StopListenToPlayerHealthChanged(Action<int, int, int, TargetType> listener) { healthChanged -= listener; }
        public float GetPlayerHealthPercentage(TargetType targetType, int playerId) { return healthLeft; }
        public void OnEntityRegistered(Action<IEntityEvent> listener) { }
        public void StopListenToEntityRegistered(Action<IEntityEvent> listener) { }
        public void OnPlayerKilled(Action<int, int> listener) { killed += listener; }
        public void StopListenToPlayerKilled(Action<int, int> listener) { killed -= listener; }
        public void OnDatabaseNukedEvent(Action listener) { }
        public void StopListeningToDatabaseNukedEvent(Action listener) { }
        public int GetRoomId() { return 5; }
    }

    // A battle's collector (or the end of battle's, which also runs the two-team events) with players 1 (pilot, the local one) and 2 (veteran); the match clock at 90.
    static string Battle(Action<Sources, OWRunTimeDataCollector> play, bool twoTeams = false)
    {
        var sources = new Sources();
        var container = new Container();
        var status = new BaseStatus();
        status.SetLocalPlayerId(1);
        status.RegisterTarget(TargetType.Player, 1);
        status.RegisterTarget(TargetType.Player, 2);
        var names = new BattleServices();
        names.SetPlayerName(1, "pilot");
        names.SetPlayerName(2, "veteran");
        var clock = new CountdownTicker();
        clock.SetTime(90f);
        container.Bind<BaseStatus>().AsSingle(status);
        container.Bind<IPlayerValidator>().AsSingle(status);
        container.Bind<IBattleServices>().AsSingle(names);
        container.Bind<CountdownTicker>().AsSingle(clock);
        container.Bind<IPlayerAttackEvents>().AsSingle(sources);
        container.Bind<IPlayerHealthService>().AsSingle(sources);
        container.Bind<ICharacterEventsSource>().AsSingle(sources);
        container.Bind<IGameEventsSource>().AsSingle(sources);
        container.Bind<IPauseMenuController>().AsSingle(sources);
        container.Bind<IBaseStateEvents>().AsSingle<BaseStateEvents>();
        container.Bind<ApiSession>().AsSingle(new GamePhotonPeer("battle"));
        container.Bind<IAttackStateEvents>().AsSingle<AttackStateEvents>();
        container.Bind<IPlayerBodyProvider>().AsSingle<PlayerSceneRegistry>();
        container.Bind<ICubeDamageTable>().AsSingle<CubeCatalog>();
        TextWriter original = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            var collector = twoTeams ? container.Build<BattleOverController>() : container.Build<OWRunTimeDataCollector>();
            collector.SetBattleLeftObserver(new Simulation.BattleLeftEventObserver(new StatusObservable()));
            play(sources, collector);
        }
        finally
        {
            Console.SetOut(original);
        }
        return output.ToString();
    }

    static void Play(Sources sources, OWRunTimeDataCollector collector)
    {
        sources.killed(2, 1);
        sources.healthChanged(1, 2, 30, TargetType.Player);
        sources.healthLeft = 0.2f;
        sources.healthChanged(2, 1, -40, TargetType.Player);
        sources.healthChanged(2, 1, -10, TargetType.Player);
        collector.Tick(0.5f);
        collector.Tick(0.5f);
    }

    static void Kill(IContainer container)
    {
        container.Build<EventBus>().MachineDestroyed(2, 1);
    }

    // An online battle's root set up in the given mode, then played (a player killed on its event bus); what the battle's collector posted.
    static string BattleRoot(GameModeType mode, Action<IContainer> play = null)
    {
        Server.GameServer.Reset();
        UnityEngine.EngineLoop.Unload(true);
        GameModeProvider.SetGameModeType(mode);
        var root = new MainSimulationMultiplayer();
        TextWriter original = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            root.OnContextCreated(new UnityEngine.GameObject("Context").AddComponent<UnityContext>());
            var container = (IContainer)typeof(MainSimulation).GetField("container", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(root);
            (play ?? Kill)(container);
        }
        finally
        {
            Console.SetOut(original);
        }
        return output.ToString();
    }

    // Runs the play while a process of the overlay's name runs.
    static void WhileTheOverlayRuns(Action play)
    {
        string dir = Directory.CreateTempSubdirectory().FullName;
        string overlay = Path.Combine(dir, StringDecoder.GetString(28964665));
        File.Copy("/bin/sleep", overlay);
        using Process process = Process.Start(overlay, "30");
        try
        {
            play();
        }
        finally
        {
            process.Kill();
            process.WaitForExit();
            Directory.Delete(dir, true);
        }
    }

    // The local player 0 (pilot, slot 0) and an opponent 2 (veteran, slot 1, the other team) 30 units apart; a frame runs.
    static void Near(IContainer container)
    {
        var status = container.Build<BaseStatus>();
        status.SetLocalPlayerId(0);
        foreach (int slot in new[] { 0, 1 })
        {
            status.RegisterTarget(TargetType.Player, slot * 2);
            status.SetTeamIndex(TargetType.Player, slot * 2, slot);
            container.Build<ActorIndexer>().SetActorId(TargetType.Player, slot, slot * 2);
            var robot = new UnityEngine.GameObject("Robot" + slot);
            robot.AddComponent<UnityEngine.Rigidbody>().position = new UnityEngine.Vector3(0f, 0f, slot * 30f);
            container.Build<PlayerSceneRegistry>().Add(TargetType.Player, slot, robot);
        }
        container.Build<BattleServices>().SetPlayerName(0, "pilot");
        container.Build<BattleServices>().SetPlayerName(2, "veteran");
        UnityEngine.EngineLoop.Frame();
    }

    [Fact]
    public void TheBattleOverControllerTellsOfPlayersNearTheirOpponentsEachTickWhileTheOverlayRuns()
    {
        Assert.DoesNotContain("OWGameEvents", BattleRoot(GameModeType.Normal, Near));

        WhileTheOverlayRuns(() => Assert.Contains(" event 28956139 2895578528955148" + "28889728pilot28889728" + "2886726428955166" + "28889728veteran28889728",
            BattleRoot(GameModeType.Normal, Near)));
    }

    [Fact]
    public void CollectorPostsBattleEventsOnlyWhileTheOverlayRuns()
    {
        Assert.DoesNotContain("OWGameEvents", Battle(Play));
        Assert.DoesNotContain("OWGameEvents", BattleRoot(GameModeType.Normal));

        WhileTheOverlayRuns(() =>
        {
            // Kill, heal, near death (20 %), then the damage batch (-40 and -10) once a second has passed; each ends with the clock.
            SceneRun.InOrder(Battle(Play),
                "room 5 event 28955893 2895578528955905" + "28889728veteran28889728" + "2886726428955929" + "28889728pilot28889728" + "28867264" + "2895582090" + "28955838\n",
                "event 28955461 2895578528955473" + "30" + "2886726428956042" + "28889728veteran28889728",
                "event 28955231 2895578528955255" + "20" + "28867264",
                "event 28955978 2895578528956007" + "-50" + "2886726428955929" + "28889728veteran28889728");
            // Each mode's battle-over controller is the battle's collector: a kill on the battle's event bus is posted.
            foreach (GameModeType mode in new[] { GameModeType.Normal, GameModeType.ClassicMode, GameModeType.Pit })
            {
                Assert.Contains(" event 28955893 2895578528955905", BattleRoot(mode));
            }
        });
    }

    [Fact]
    public void APlayerWhoHitsAnOpponentThatAttackedATeammateNearItProtectsTheTeammate()
    {
        WhileTheOverlayRuns(() => Assert.Contains(" event 28955371 2895578528955406" + "28889728wingman28889728" + "2886726428955426" + "28889728pilot28889728",
            Battle((sources, collector) =>
            {
                // Wingman 3 joins pilot's team, far off; veteran, in the other team, stands 30 units from pilot.
                collector.TargetRegistry.RegisterTarget(TargetType.Player, 3);
                collector.TargetRegistry.SetTeamIndex(TargetType.Player, 2, 1);
                ((BattleServices)collector.PlayerIdFormatter).SetPlayerName(3, "wingman");
                foreach (int id in new[] { 1, 2, 3 })
                {
                    collector.PlayerEntityMapper.SetActorId(TargetType.Player, id, id);
                    var robot = new UnityEngine.GameObject("Robot" + id);
                    robot.AddComponent<UnityEngine.Rigidbody>().position = new UnityEngine.Vector3(0f, 0f, id == 3 ? 300f : id * 30f);
                    ((PlayerSceneRegistry)collector.PlayerBodyProvider).Add(TargetType.Player, id, robot);
                }
                collector.Tick(0.1f);
                sources.healthChanged(2, 1, -40, TargetType.Player);
                sources.healthChanged(3, 2, -20, TargetType.Player);
            }, true)));
    }

    [Fact]
    public void ABattlesDamageAndKillReachTheTelemetryByThePlayersNames()
    {
        // Both robots a laser cube, the other player's 2.5 units ahead of the local one's muzzle: three shots destroy it.
        const string Script = "store players.pilot.garages.0.cubes [[10, 0, 0, 0, 0, 0]]\nstore battle.spawnPoints [[20, 0, 30], [20, 0, 33]]\n"
            + "wait 250\nas veteran join\nwait 60\nkey Mouse0 100\n";
        WhileTheOverlayRuns(() => SceneRun.InOrder(SceneRun.Output("battle", Script), "Player 1 LaserCannon at (0.0, 0.0, 0.0): health 150 -> 90",
            "event 28955978 2895578528956007" + "-60" + "2886726428955929" + "28889728pilot28889728", "event 28956070 2895578528956095" + "150",
            "Player 1's robot destroyed by player 0",
            "event 28955893 2895578528955905" + "28889728veteran28889728" + "2886726428955929" + "28889728pilot28889728"));
    }
}
