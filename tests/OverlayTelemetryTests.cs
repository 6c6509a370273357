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

    // A battle's collector with players 1 (pilot, the local one) and 2 (veteran); the match clock at 90.
    static string Battle(Action<Sources, OWRunTimeDataCollector> play)
    {
        var sources = new Sources();
        var container = new Container();
        var status = new BaseStatus();
        status.SetLocalPlayerId(1);
        status.jpu(TargetType.Player, 1);
        status.jpu(TargetType.Player, 2);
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
            var collector = container.Build<OWRunTimeDataCollector>();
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

    // An online battle's root set up in the given mode, a player killed on its event bus; what the battle's collector posted.
    static string BattleRoot(GameModeType mode)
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
            container.Build<EventBus>().MachineDestroyed(2, 1);
        }
        finally
        {
            Console.SetOut(original);
        }
        return output.ToString();
    }

    [Fact]
    public void CollectorPostsBattleEventsOnlyWhileTheOverlayRuns()
    {
        Assert.DoesNotContain("OWGameEvents", Battle(Play));
        Assert.DoesNotContain("OWGameEvents", BattleRoot(GameModeType.Normal));

        string dir = Directory.CreateTempSubdirectory().FullName;
        string overlay = Path.Combine(dir, StringDecoder.GetString(28964665));
        File.Copy("/bin/sleep", overlay);
        using Process process = Process.Start(overlay, "30");
        try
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
        }
        finally
        {
            process.Kill();
            process.WaitForExit();
            Directory.Delete(dir, true);
        }
    }
}
