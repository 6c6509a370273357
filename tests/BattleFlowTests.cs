using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Simulation.Hardware.Weapons;
using Simulation.SinglePlayer;
using Svelto.IoC;
using UnityEngine;
using Xunit;

public class BattleFlowTests
{
    [Fact]
    public void AWonMatchRunsTheVictoryShowsTheLabelAndOpensTheStatsScreen()
    {
        string output = SceneRun.Output("battle", "store battle.wonAfter 2\nwait 350");
        SceneRun.InOrder(output, "Minimap bounds (100.0, 0.0, -100.0) to (-100.0, 0.0, 100.0)", "Spawn effect registered: SpawnFlash, sound SpawnSound",
            "Game server: pilot joined", "Victory sequence: cursor Free", "Pit_End_Victory PlaySound", "Gui_LevelUp_Close PlaySound",
            "--- screen ---", "BattleStats [PanelScreen]", "VictoryLabel [Animation, VictoryLabelSetter]", "Text [UILabel \"28927373\"]");
    }

    [Fact]
    public void TheExitDialogCancelsOnceThenQuitsTheBattleAsALossAndLeavesForTheGarage()
    {
        string output = SceneRun.Output("battle", "wait 200\nexit\nclick ExitCancelButton\nexit\nclick ExitConfirmButton\nwait 5");
        Assert.Equal(1, output.Split("quit the battle").Length - 1);
        SceneRun.InOrder(output, "click ExitCancelButton", "> exit", "click ExitConfirmButton", "Game server: pilot quit the battle early, losses 1",
            "Leaving the battle", "scene mothership");
        Assert.Equal(1, (int)Server.GameServer.Store["players"]["pilot"]["losses"]);
    }

    [Fact]
    public void ABattleQuitForASecondOneTakesItsListenersAlong()
    {
        string output = SceneRun.Output("login", "store battle.wonAfter 5\ntype Username pilot\ntype Password Sk1es-Open\nclick LoginButton\nwait 30\n" +
            "click ClassicButton\nwait 300\nexit\nclick ExitConfirmButton\nwait 60\nclick ClassicButton\nwait 300\nspot 1 1\nwait 400");
        SceneRun.InOrder(output, "quit the battle early", "scene mothership", "scene battle", "Spotted:", "Victory sequence", "--- screen ---", "VictoryLabel [");
        Assert.Equal(1, output.Split("Spotted:").Length - 1);
        Assert.Equal(1, output.Split("Victory sequence").Length - 1);
        Assert.Equal(1, output.Split("VictoryLabel [").Length - 1);
    }

    [Fact]
    public void TheSpotCooldownCountsDownAndTheSpottedMarkerFadesOut()
    {
        string during = SceneRun.Output("battle", "wait 20\nspot 1 1\nwait 40");
        SceneRun.InOrder(during, "Spotted: cooldown 1 s, marker 1 s", "SpotTime [UILabel \"28928867\"]", "SpottedMarker [SpottedMarkerView]");
        string after = SceneRun.Output("battle", "wait 20\nspot 1 1\nwait 60");
        SceneRun.InOrder(after, "SpotTime [UILabel \"\"]", "SpottedMarker\n");
    }

    [Fact]
    public void TheHeadlightKeyTogglesTheLightsWithTheirSound()
    {
        string output = SceneRun.Output("battle", "key L\nwait 5\nkey L\nkey L");
        SceneRun.InOrder(output, "Headlights on", "Fabric event: 28929701 PlaySound at HeadLight", "Headlights off", "28929701",
            "Headlights on", "HeadLight [HeadLightSwitch, Light, Projector]");
    }

    [Fact]
    public void ARobotOutOfViewOrTooFarGoesKinematicOrPausesItsScriptsAndComesBackInView()
    {
        string output = SceneRun.Output("battle", "wait 50\ncamera 0 5 -20 180\nwait 50\ncamera 0 5 -20 0\nwait 50\ncamera 0 5 -300 0\nwait 50\n" +
            "camera 0 5 30 180\nwait 50\ncamera 0 5 34 180\nwait 50");
        // Turned away, back, past the max distance, behind it outside then inside the near distance.
        SceneRun.InOrder(output, "t=1.00 robot FarRobot at (0.00, 0.50, 40.00)\n", "t=2.00 robot FarRobot at (0.00, 0.50, 40.00) (kinematic)",
            "t=3.00 robot FarRobot at (0.00, 0.50, 40.00)\n", "t=4.00 robot FarRobot at (0.00, 0.50, 40.00) (kinematic)",
            "t=5.00 robot FarRobot at (0.00, 0.50, 40.00) (kinematic)", "t=6.00 robot FarRobot at (0.00, 0.50, 40.00)\n");
        // The rotor robot beside it pauses its rotor's scripts instead; nothing enters spectator mode, so the spectators' view stays hidden.
        SceneRun.InOrder(output, "t=1.00 rotor FarRotorRobot/Rotor\n", "t=2.00 rotor FarRotorRobot/Rotor (scripts paused)", "t=3.00 rotor FarRotorRobot/Rotor\n",
            "t=4.00 rotor FarRotorRobot/Rotor (scripts paused)", "t=5.00 rotor FarRotorRobot/Rotor (scripts paused)", "t=6.00 rotor FarRotorRobot/Rotor\n");
        Assert.DoesNotContain("SpectatorView", output);
    }

    [Fact]
    public void PracticeBotsWanderFireInBurstsAndAreDespawnedWhenStuckOrOld()
    {
        string output = SceneRun.Output("practice", "wait 700");
        SceneRun.InOrder(output, "Bot Bot1 wanders to", "Bot Bot2 despawned at t=3.06", "Bot Bot1 fires at", "at t=10.00",
            "Bot Bot1 stops firing at t=13.00", "Bot Bot1 despawned at t=13.50");
    }

    [Fact]
    public void BotsFireThreeSecondsInTenWithinTheirAimSpread()
    {
        var input = new AIInputWrapper();
        var aim = new AIWeaponRaycast();
        var shooting = new ShootingBehaviour(new GameObject("Bot").transform, input, aim, 45f);
        Vector3 target = new Vector3(0f, 0f, 10f);
        var fired = new List<float>();
        for (int i = 1; i <= 24; i++)
        {
            shooting.Tick(0.5f);
            shooting.ShootAt(target);
            if (input.fire1 > 0f)
            {
                fired.Add(i * 0.5f);
                Vector3 off = aim.aimPoint - target;
                Assert.True(Mathf.Abs(off.x) <= 10f && Mathf.Abs(off.y) <= 10f && Mathf.Abs(off.z) <= 10f);
            }
        }
        Assert.Equal(new List<float> { 0.5f, 1f, 1.5f, 2f, 2.5f, 3f, 10f, 10.5f, 11f, 11.5f, 12f }, fired);
        shooting.accurateAI = true;
        shooting.Tick(1f);
        shooting.ShootAt(target);
        Assert.Equal(1f, input.fire1);
        Assert.Equal(target, aim.aimPoint);
        shooting.aiFires = false;
        shooting.Tick(0f);
        shooting.ShootAt(target);
        Assert.Equal(0f, input.fire1);
    }

    sealed class ResetListener : ICelletActivationService, IInitializeCelletService, ITraversableGrid, ICleanupCelletService
    {
        public int resets;
        public void OnMachineReset(MachineData machine) { resets++; }
    }

    [Fact]
    public void ResetClearsTheResultAndAMachineResetReachesEachListener()
    {
        var container = new Container();
        container.BindSelf<GameStateFlags>();
        container.Build<GameStateFlags>().SetResult(Simulation.GameStateResult.Won);
        container.Build<ResetCommand>().Execute();
        Assert.False(container.Build<GameStateFlags>().IsSet());

        var listener = new ResetListener();
        var chat = (ChatControllerBase)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(AIChatController));
        chat.Channels = new ChatChannelList();
        new ResetMachineCommand(new MachineData()) { ItemSystem = listener, PartSystem = listener, CubeSystem = listener, SlotSystem = listener, StatsSystem = chat }.Execute();
        Assert.Equal(4, listener.resets);
    }

    [Fact]
    public void SoundsArePostedForTeleportsHitsExplosionsAndAnAttackedBaseOnceInTenSeconds()
    {
        var log = new StringWriter();
        TextWriter original = System.Console.Out;
        System.Console.SetOut(log);
        try
        {
            var audio = new MachineTeleportAudioFabric();
            var robot = new GameObject("Robot");
            foreach (int steps in new[] { 1, 5, 11 })
            {
                IEnumeratorRun(audio.PlayAudio(0f, false, steps, robot));
            }
            IEnumeratorRun(audio.PlayAudio(0f, true, 1, robot));
            audio.PlayDamagedCubeAudio(robot);
            audio.PlayExplodeRobotSound(robot);

            var container = new Container();
            container.BindSelf<EventBus>();
            container.BindSelf<BaseStatus>();
            container.Bind<IObjectBuilder>().AsSingle(new ObjectBuilder(container));
            var alert = container.Inject(new TeamBaseAttackAudio());
            ((Svelto.Context.IWaitForFrameworkInitialization)alert).OnFrameworkInitialized();
            container.Build<BaseStatus>().RegisterTarget(TargetType.FusionTower, 2);
            EventBus bus = container.Build<EventBus>();
            bus.Hit((int)TargetType.Player, 1, null);
            typeof(Time).GetProperty("time").SetValue(null, 20f);
            bus.Hit((int)TargetType.FusionTower, 2, null);
            typeof(Time).GetProperty("time").SetValue(null, 25f);
            bus.Hit((int)TargetType.FusionTower, 2, null);
        }
        finally
        {
            System.Console.SetOut(original);
        }
        string output = log.ToString();
        SceneRun.InOrder(output, "TeleportBox PlaySound at Robot", "TeleportBoxBig PlaySound", "TeleportItemSquare PlaySound", "CubeShot PlaySound",
            "DestructionMassive PlaySound", "TeamBaseUnderAttack PlaySound");
        Assert.Equal(1, output.Split("TeamBaseUnderAttack").Length - 1);
        Assert.Equal(3, output.Split("Teleport").Length - 1);
    }

    static void IEnumeratorRun(System.Collections.IEnumerator routine)
    {
        while (routine.MoveNext())
        {
        }
    }
}
