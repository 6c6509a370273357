using System.Collections.Generic;
using System.Text.RegularExpressions;
using Svelto.DataStructures;
using Xunit;

public class WeaponsTests
{
    // Both robots have teleported in by then; the tesla ram met the second robot's electroplate as it arrived.
    const string Arrived = "wait 150\n";

    static int Count(string output, string part)
    {
        return Regex.Matches(output, Regex.Escape(part)).Count;
    }

    [Fact]
    public void HeldFireShootsEachKindNoFasterThanItsTimingAllows()
    {
        string output = SceneRun.Output("weapons", Arrived + "key Mouse0 100\nwait 100\nkey Mouse0 5\n");

        // Two seconds: one laser every 0.5 s, one plasma salvo of one launcher (2 s), one rail after the 0.5 s delay, which then reloads for 8 s.
        SceneRun.InOrder(output, "> key Mouse0 100", "Laser cannon of 289168570 fires from (2.0, 1.5, 1.5)", "Plasma cannon of 289168570 fires",
            "Laser cannon", "Rail gun of 289168570 fires", "Laser cannon", "Laser cannon", "> wait 100", "> key Mouse0 5", "Laser cannon", "Plasma cannon");
        Assert.Equal(5, Count(output, "Laser cannon of 289168570 fires"));
        Assert.Equal(2, Count(output, "Plasma cannon of 289168570 fires"));
        Assert.Equal(1, Count(output, "Rail gun of 289168570 fires"));
    }

    [Fact]
    public void TheServersShotEventsReplayTheOtherPlayersWeaponsForTheirListeners()
    {
        string recoil = SceneRun.Output("weapons", "wait 100\nfire 1 1 1 recoil\nwait 1\nbeam 2 1 2\nfire 2 0 3\nwait 100\n");
        string still = SceneRun.Output("weapons", "wait 100\nfire 1 1 1\nwait 100\n");

        SceneRun.InOrder(recoil, "> fire 1 1 1 recoil", "Rail gun of 289168571 fires from (1.0, 1.5, 5.7), replayed",
            "Nano beam of 289168571 fires from (2.0, 1.5, 6.7), replayed", "Nano beam starts towards (2.0, 1.5, 6.2), hitting",
            "Tesla ram of 289168571 impact replayed", "Fabric event: 28923296 PlaySound at TeslaRam");
        Assert.Contains("Rail gun of 289168571 fires from (1.0, 1.5, 5.7), replayed", still);
        // The recoil pushes the firing robot back.
        Assert.Contains("t=3.00 player 1 at (0.00, 0.50, 4.20)", still);
        Assert.DoesNotContain("t=3.00 player 1 at (0.00, 0.50, 4.20)", recoil);
    }

    [Fact]
    public void ARobotThatLosesAWheelOrIsRammedStaysOnTheGround()
    {
        // In practice the bots shoot off a wheel of the player's robot (their aim drawn as in a new start), which tips onto its
        // corner; in this scene the ram pushes player 1.
        string practice = SceneRun.Output("practice", "wait 750\n", () => UnityEngine.Random.InitState(0));
        SceneRun.InOrder(practice, "Wheel at (4.0, 0.0, 2.0) destroyed and detached", "t=15.00 robot 289168570 at (0.02, 0.61, 0.06)");
        Assert.Contains("t=15.00 player 1 at (0.00, 0.50, 4.20)", SceneRun.Output("weapons", "wait 750\n"));
    }

    [Fact]
    public void TheTeslaRamDamagesWhatItTouchesByTheOverclockLevel()
    {
        string output = SceneRun.Output("weapons", Arrived);
        string overclocked = SceneRun.Output("weapons", "wait 10\noverclock 2 1\n" + Arrived);

        SceneRun.InOrder(output, "Tesla ram of 289168570 rams player 1 at (2.0, 0.0, 0.0) for 500", "Player 1 Electroplate at (2.0, 0.0, 0.0): health 300 -> 100");
        Assert.Equal(1, Count(output, "rams player"));
        SceneRun.InOrder(overclocked, "Tesla ram of 289168570 rams player 1 at (2.0, 0.0, 0.0) for 1000", "Player 1 Electroplate at (2.0, 0.0, 0.0): health 300 -> 0",
            "Electroplate at (2.0, 0.0, 0.0) destroyed and detached");
    }

    [Fact]
    public void ShotsDamageTheCubesTheyHitAndACubeWithNoHealthFallsAwayAndFades()
    {
        string output = SceneRun.Output("weapons", Arrived + "key Mouse0 30\nwait 60\n");

        SceneRun.InOrder(output, "Laser cannon of 289168570 fires", "Player 1 Cube at (2.0, 1.0, 0.0): health 100 -> 40", "Hit on player 1: 1 cubes",
            "Player 1 Cube at (2.0, 1.0, 0.0): health 40 -> 0", "Cube at (2.0, 1.0, 0.0) destroyed and detached", "Cube faded away");
        Assert.DoesNotContain("  Cube [CubeInstance, MeshRenderer]", output);
    }

    [Fact]
    public void DamageLeavesNoHealthBelowZeroAndSparesUnknownPlayersAndTheAttackersOwnRobot()
    {
        string output = SceneRun.Output("weapons", Arrived + "damage 1 0 3 0 1 250\ndamage 1 0 3 0 1 50\ndamage 7 0 2 0 1 50\ndamage 0 0 2 0 1 50\nwait 1\n");

        SceneRun.InOrder(output, "> damage 1 0 3 0 1 250", "Player 1 Cube at (3.0, 0.0, 1.0): health 100 -> 0", "destroyed and detached", "Hit on player 1: 1 cubes",
            "> damage 1 0 3 0 1 50",
            "> damage 7 0 2 0 1 50", "No damage: player 7 is not a target",
            "> damage 0 0 2 0 1 50", "No damage: player 0 hit its own robot");
    }

    [Fact]
    public void TheGameServersDamageMeetsTheShieldFirst()
    {
        string output = SceneRun.Output("weapons", "wait 300\ndamage 1 0 2 0 0 120\n");

        SceneRun.InOrder(output, "> damage 1 0 2 0 0 120", "Electroplate shield takes 120, charge 60 %", "Player 1 Electroplate at (2.0, 0.0, 0.0): health 220 -> 220");
    }

    [Fact]
    public void TheHealthListenersHearOfPlayersByTheirActorIds()
    {
        SceneRun.InOrder(SceneRun.Output("weapons", Arrived), "rams player 1 at (2.0, 0.0, 0.0) for 500", "Actor 2 health -200 from actor 0, 92 % left");
    }

    [Fact]
    public void ARobotsHealthShareCountsItsLostCubesWithNoneLeft()
    {
        string output = SceneRun.Output("weapons", Arrived + "damage 1 0 2 1 0 100\nwait 1\n");
        SceneRun.InOrder(output, "Actor 2 health -200 from actor 0, 92 % left", "Cube at (2.0, 1.0, 0.0) destroyed and detached", "Actor 2 health -100 from actor 0, 88 % left");
    }

    [Fact]
    public void TheDamagePathTellsTheBusWhoseCubesWereDamaged()
    {
        string output = SceneRun.Output("weapons", Arrived + "damage 0 1 2 0 2 50\n");

        SceneRun.InOrder(output, "rams player 1", "Actor 2 received damage from actor 0 on 1 cubes",
            "> damage 0 1 2 0 2 50", "The local robot received damage from actor 2 on 1 cubes");
    }

    [Fact]
    public void AHeldNanoBeamHealsTheRobotOfThePlayersTeamItReaches()
    {
        string output = SceneRun.Output("weapons", "store autoRegen {\"delay\": 100, \"healthPerSecond\": 60}\n" + Arrived + "team 0\nkey Mouse0 30\n");
        string opponent = SceneRun.Output("weapons", "store autoRegen {\"delay\": 100, \"healthPerSecond\": 60}\n" + Arrived + "key Mouse0 30\n");

        SceneRun.InOrder(output, "Player 1 Cube at (2.0, 1.0, 0.0): health 100 -> 40", "Nano beam of 289168570 fires from (2.0, 1.5, 2.5)",
            "Nano beam starts towards (2.0, 1.5, 4.2), hitting", "Player 1 Cube at (2.0, 1.0, 0.0): healed 40 -> 90", "Nano beam goes on");
        SceneRun.InOrder(opponent, "Nano beam starts towards (2.0, 1.5, 4.2), hitting", "Player 1 Cube at (2.0, 1.0, 0.0): health 40 -> 0");
        Assert.DoesNotContain("healed", opponent);
    }

    [Fact]
    public void AHitOnAnEmptyCellHoldsBackNoRegeneration()
    {
        string output = SceneRun.Output("weapons", "wait 100\ndamage 1 0 9 9 9 50\nwait 150\n");

        SceneRun.InOrder(output, "> damage 1 0 9 9 9 50", "t=4.00", "healed 100 -> 160", "t=5.00");
        Assert.DoesNotContain("Hit on player 1: 0 cubes", output);
    }

    [Fact]
    public void AFullShieldGlowsFromTheStart()
    {
        Assert.Matches(@"t=2\.00 player 0 at .*, shield glow 1\.00", SceneRun.Output("weapons", "wait 100\n"));
    }

    [Fact]
    public void AfterTheRegenerationDelayDamagedCubesHealUpToTheirMaximumAndShowTheRepair()
    {
        string output = SceneRun.Output("weapons", Arrived + "wait 400\n");
        string quick = SceneRun.Output("weapons", "store autoRegen {\"delay\": 1, \"healthPerSecond\": 150}\n" + Arrived + "wait 100\n");

        SceneRun.InOrder(output, "Health regeneration: 60 a second, 3 s after a hit", "health 300 -> 100",
            "t=3.00", "t=4.00", "Player 1 Electroplate at (2.0, 0.0, 0.0): healed 100 -> 160", "healed 160 -> 220", "healed 220 -> 280", "healed 280 -> 300",
            "Player 1 Electroplate at (2.0, 0.0, 0.0) repaired to 300");
        Assert.Equal(4, Count(output, "healed"));
        SceneRun.InOrder(quick, "Health regeneration: 150 a second, 1 s after a hit", "health 300 -> 100", "healed 100 -> 250", "healed 250 -> 300");
    }

    [Fact]
    public void TheElectroplateShieldTakesHitsThenRechargesWithItsSoundsAndItsDelayScalesOnLevelUp()
    {
        string output = SceneRun.Output("weapons", Arrived + "wait 100\n");
        string levelled = SceneRun.Output("weapons", "wait 10\noverclock 1 0.5\n");

        SceneRun.InOrder(output, "Electroplate shield takes 300, charge 0 %", "Fabric event: Electroplate/ZeroShields PlaySound at Electroplate",
            "Fabric event: Electroplate/Alert PlaySound at Electroplate", "health 300 -> 100", "t=3.00", "t=4.00",
            "Fabric event: Electroplate/Recharge PlaySound at Electroplate", "Electroplate shield recharging",
            "Fabric event: Electroplate/Recharge StopSound at Electroplate", "Fabric event: Electroplate/Alert StopSound at Electroplate", "Electroplate shield full");
        Assert.Contains("Electroplate shield recharges 1.5 s after a hit", levelled);
    }

    [Fact]
    public void PlayerStateAndBuiltObjectsComeFromTheirCommands()
    {
        string output = SceneRun.Output("weapons", "wait 5\nstate Alive Spotted\nbuild\n");

        SceneRun.InOrder(output, "Player state: Alive", "Player secondary state: Spotted", "--- screen ---", "28884317");
    }

    [Fact]
    public void TheNanoBeamsRangeIndicatorShowsWhileNoRobotIsWithinItsRange()
    {
        // Before the robots arrive nothing is in range; then the second robot's cube stands 1.2 units ahead, until the ram's push and shots take it away.
        string output = SceneRun.Output("weapons", Arrived + "key Mouse0 30\nwait 120\n");

        SceneRun.InOrder(output, "Range indicator shown", "t=2.00", "Range indicator hidden", "destroyed and detached", "Range indicator shown");
    }

    static BuffEntity Part(int health, int maxHealth, int x)
    {
        var part = new BuffEntity(new HealLink(), new PersistentCubeData(), new Byte3((byte)x, 0, 0), 0) { Health = health, CubeMaxHealth = maxHealth };
        part.GetLinks().SetTarget(part);
        return part;
    }

    [Fact]
    public void HealingGivesEachDamagedPartNoMoreThanItLacksAndChargesTheBudgetByTheHealRate()
    {
        var events = new GameEventBus();
        var healing = new HealingSystem { EventBus = events, PlayerLookup = new ActorIndexer() };
        ((IInjectionAware)healing).OnDependenciesInjected();
        events.PlayerJoined(new SlotInfo(2, "rival", 1, true, new MatchMachine { Id = 1 }, false));
        events.FusionTowerAdded(new FusionTowerAddedEvent { Type = TargetType.FusionTower, EntityId = new EntityId { Id = 7 } });
        BuffEntity worn = Part(40, 100, 0), scratched = Part(90, 100, 1), whole = Part(100, 100, 2);
        var damaged = new FasterList<BuffEntity>();
        damaged.Add(worn);
        damaged.Add(scratched);
        damaged.Add(whole);
        healing.RefreshTargets(new FasterList<BuffEntity>(), damaged, TargetType.Player, 1);
        healing.RefreshTargets(new FasterList<BuffEntity>(), damaged, TargetType.FusionTower, 7);

        // Only parts that lack health are tracked; the budget fills them in turn and stops at what each lacks.
        Assert.Equal(2, healing.GetTargets(TargetType.Player, 1).Count);
        Assert.True(healing.HasTargets(TargetType.FusionTower, 7));
        var healed = new Dictionary<BuffEntity, int>();
        healing.HealTargetsAt(TargetType.Player, 1, 100, ref healed);
        Assert.Equal(new Dictionary<BuffEntity, int> { { worn, 60 }, { scratched, 10 } }, healed);

        // A heal rate of 2 doubles the health a point of budget gives: 30 of 40 points heal the worn part's 60, 10 are left for the next.
        worn.GetBoosts().healRate = 2f;
        scratched.Health = 0;
        healed.Clear();
        healing.HealTargetsAt(TargetType.Player, 1, 40, ref healed);
        Assert.Equal(new Dictionary<BuffEntity, int> { { worn, 60 }, { scratched, 10 } }, healed);

        // Around a part, the heal's own budget counts, not the boost.
        worn.GetBoosts().healRate = 1f;
        healed.Clear();
        healing.HealTargets(30, TargetType.Player, 1, whole, 999, ref healed);
        Assert.Equal(new Dictionary<BuffEntity, int> { { worn, 30 } }, healed);

        // Health rises to the maximum and no further; a destroyed part comes back whole once its revive progress reaches it.
        BuffEntity nearlyFull = Part(90, 100, 4);
        healing.ApplyHealTick(1, nearlyFull, 25, false, 0);
        Assert.Equal(100, nearlyFull.Health);
        Assert.Equal(10, nearlyFull.LastHealAmount);
        Assert.False(healing.ApplyHealTick(1, scratched, 60, false, 0));
        Assert.True(healing.ApplyHealTick(1, scratched, 50, false, 0));
        Assert.Equal(100, scratched.Health);
    }

    [Fact]
    public void AnInstantDamageDuringARepairPutsTheCubeBackToItsDamagedHealth()
    {
        BuffEntity part = Part(40, 100, 0);
        part.SetInstance(new UnityEngine.GameObject("Cube").AddComponent<CubeInstance>());
        var repair = part.GetGameObject().AddComponent<MachinePartDarkener>();
        repair.StartRepair(1f, part, new MachineHealthController());
        part.Health = 70;

        repair.InstantDamage();
        Assert.Equal(40, part.Health);
        repair.InstantRepair();
        Assert.Equal(100, part.Health);
    }
}
