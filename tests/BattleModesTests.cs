using System.Collections;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Svelto.IoC;
using UnityEngine;
using Xunit;

public class BattleModesTests
{
    [Fact]
    public void ClassicAndPitRobotsFireTheirWeaponsThroughTheirModesControllers()
    {
        foreach (string mode in new[] { "ClassicMode", "Pit" })
        {
            string output = SceneRun.Output("battle", "mode " + mode + "\nstore players.pilot.currentGarage 2\nwait 250\nkey Mouse0 60");
            SceneRun.InOrder(output, "> key Mouse0 60", "Laser cannon of 289168570 fires", "Plasma cannon of 289168570 fires",
                "Rail gun of 289168570 fires");
        }
    }

    [Fact]
    public void AWonPitMatchRunsTheVictoryAndShowsTheStatsScreen()
    {
        string output = SceneRun.Output("battle", "mode Pit\nstore battle.wonAfter 1\nwait 350");
        SceneRun.InOrder(output, "Game server: pilot joined the Pit room", "Victory sequence", "Pit_End_Victory PlaySound", "--- screen ---",
            "BattleStats [PanelScreen]", "VictoryLabel [Animation, VictoryLabelSetter]");
    }

    [Fact]
    public void ALostMatchAnnouncesTheLostRoundsEndThenQuitsTheBattle()
    {
        string output = SceneRun.Output("battle", "store battle.lostAfter 1\nwait 250");
        SceneRun.InOrder(output, "Game server: pilot joined", "Analytics match stats: Normal game 2, score 50", "Game server: pilot quit the battle, losses 1",
            "scene mothership");
        Assert.DoesNotContain("Victory", output);
    }

    [Fact]
    public void QuittingPracticeLeavesForTheGarageWithoutTellingAGameServer()
    {
        string output = SceneRun.Output("practice", "wait 200\nexit\nclick ExitConfirmButton\nwait 5");
        SceneRun.InOrder(output, "click ExitConfirmButton", "Leaving the battle", "scene mothership");
        Assert.DoesNotContain("Game server", output);
    }

    [Fact]
    public void BackInTheGarageAfterPracticeTheWeaponsRobotIsBuiltAgainAndPaintedInBuildMode()
    {
        string output = SceneRun.Output("practice", "store players.pilot.currentGarage 2\nwait 180\nexit\nclick ExitConfirmButton\nwait 60\nkey B\nwait 5\nkey Alpha2\nkey Mouse0");
        SceneRun.InOrder(output, "scene mothership", "Build mode: robot 103 built, 19 cubes", "> key B", "painted in colour 0");
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void ThePlayersInputDrivesThePlayersRobotInPracticeNotABots()
    {
        string output = SceneRun.Output("practice", "wait 250\nkey W 100");
        string z = Regex.Match(output, @"t=7\.00 robot 289168570 at \(\S+, \S+, (\S+)\)").Groups[1].Value;
        Assert.True(float.Parse(z, CultureInfo.InvariantCulture) > 3f, output);
    }

    [Fact]
    public void AnOnlineBattleBuildsItsPlayerLabelUpdaterWhichNamesThePlayersRobot()
    {
        IContainer battle = BattleTests.SetUp(new MainSimulationMultiplayer());
        var robot = new GameObject("Robot");
        var label = new GameObject("Label").AddComponent<UILabel>();
        IEnumerator update = ((PlayerLabelUpdater)battle.Build<InjectableBehaviour>()).UpdateLabel(robot, label);

        battle.Build<BattleServices>().SetPlayerName(0, "pilot");
        battle.Build<ActorIndexer>().SetActorId(TargetType.Player, 0, 0);
        battle.Build<PlayerSceneRegistry>().Add(TargetType.Player, 0, robot);
        Assert.False(update.MoveNext());
        Assert.Equal("pilot", label.text);
    }

    [Fact]
    public void TheSpectatorViewShowsOnceTheGameServerMakesTheLocalPlayerASpectator()
    {
        string output = SceneRun.Output("battle", "wait 200\nstate Dead Spectator\nwait 5");
        SceneRun.InOrder(output, "Player state: Dead", "Player secondary state: Spectator", "--- screen ---", "SpectatorView [EnableOnSpectatorMode]");
    }

    [Fact]
    public void ARobotWhoseLastCubesGoIsDestroyedAndTheGameServerMayDestroyTheLocalOne()
    {
        Server.GameServer.Reset();
        string damage = string.Concat(Server.GameServer.Store["players"]["pilot"]["garages"][2]["cubes"].AsArray()
            .Select(cube => "damage 1 0 " + cube[1] + " " + cube[2] + " " + cube[3] + " 100000\n"));
        string weapons = SceneRun.Output("weapons", "wait 100\ndamage 1 0 1 0 0 10\n" + damage + "damage 1 0 1 0 0 10");
        SceneRun.InOrder(weapons, "Fabric event: CubeShot PlaySound at Cube", "Player 1's robot destroyed by player 0",
            "Fabric event: DestructionMassive PlaySound", "No damage: player 1 is not a target");
        // The destruction counts in the match stats: a lost match with the local player destroyed scores 0, not 50.
        string battle = SceneRun.Output("battle", "store battle.lostAfter 3\nwait 200\nstate Dead Spectator\nwait 200");
        Assert.Contains("Analytics match stats: Normal game 2, score 0", battle);
    }

    [Fact]
    public void APlayerWhoLeavesTheMatchIsDisconnectedAndItsRobotRemoved()
    {
        string output = SceneRun.Output("battle", "mode ClassicMode\nwait 250\nas veteran join\nwait 100\nas veteran leave\nwait 5");
        SceneRun.InOrder(output, "Player 2 (veteran) spawns at (-20.0, 0.0, -30.0)", "robot 289168571 at", "Game server: veteran left the match",
            "Player 2 left the match", "--- screen ---");
        Assert.DoesNotContain("289168571", output.Substring(output.IndexOf("--- screen ---")));
    }

    [Fact]
    public void PracticeBotsAreRobotsThePlayersWeaponsHitAndTheirFireInputFiresTheirWeapons()
    {
        string output = SceneRun.Output("practice", "store players.pilot.currentGarage 2\nwait 250\nkey Mouse0 60\nwait 450");
        SceneRun.InOrder(output, "Bot Bot3 spawns its robot as player 6 at (2.0, 0.5, 15.0)", "Laser cannon of 289168570 fires",
            "Player 3 LaserCannon at (0.0, 1.0, 1.0): health 150 -> 90", "Bot Bot1 fires at", "Laser cannon of Context fires from");
    }
}
