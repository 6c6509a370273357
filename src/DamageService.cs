using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.IoC;
using UnityEngine;

/// <summary>
/// Applies damage to robots: each cell hit loses the damage from its cube's health, after the
/// shield of an electroplate cube has taken what it can. A cube left with no health is destroyed:
/// it leaves the robot's grid and falls away, fading, then goes. A robot that is not in the match,
/// not registered or already destroyed takes no damage, and neither does the attacker's own robot.
/// The hit and the cubes damaged are told on the event bus, and the health lost to the health
/// listeners with its shooter, both by player (actor) id. A damaged cube plays its sound; a robot
/// whose last cubes go is destroyed: it explodes and the event bus tells who destroyed it.
/// </summary>
internal sealed class DamageService : IDamageService, IDependencySource, IPlayerHealthService
{
    private const float FadeTime = 1f;

    private readonly Dictionary<ElectroplateCube, ShieldController> _shields = new Dictionary<ElectroplateCube, ShieldController>();
    private readonly Dictionary<PlayerMachineSet, int> _lostHealth = new Dictionary<PlayerMachineSet, int>();
    private readonly MachineHealthController _looks = new MachineHealthController();
    private System.Action<int, int, int, TargetType> _onHealthChanged = delegate { };

    [Inject]
    internal TargetEntryCache Machines { private get; set; }

    [Inject]
    internal BaseStatus Status { private get; set; }

    [Inject]
    internal ActorIndexer Actors { private get; set; }

    [Inject]
    internal EventBus Events { private get; set; }

    [Inject]
    internal IMachineTeleportAudio Audio { private get; set; }

    [Inject]
    internal PlayerSceneRegistry Players { private get; set; }

    public void AddShield(ElectroplateCube plate, ShieldController shield)
    {
        _shields[plate] = shield;
    }

    public void RemoveShield(ElectroplateCube plate)
    {
        _shields.Remove(plate);
    }

    public void OnPlayerHealthChanged(System.Action<int, int, int, TargetType> listener)
    {
        _onHealthChanged += listener;
    }

    public void StopListenToPlayerHealthChanged(System.Action<int, int, int, TargetType> listener)
    {
        _onHealthChanged -= listener;
    }

    /// <summary>
    /// The health the robot's cubes have left, of the full health of all its cubes, the lost ones with none left.
    /// </summary>
    public float GetPlayerHealthPercentage(TargetType targetType, int playerId)
    {
        PlayerMachineSet machine = Machines.Get(targetType, Actors.GetMachineId(targetType, playerId));
        int health = 0, full;
        _lostHealth.TryGetValue(machine, out full);
        foreach (BuffEntity cube in machine.GetCubes())
        {
            health += cube.Health;
            full += cube.CubeMaxHealth;
        }
        return full == 0 ? 0f : (float)health / full;
    }

    public void ApplyDamage(AttackRequest request)
    {
        int target = request.Target;
        if (!Machines.Contains(TargetType.Player, target) || Status.IsIgnored(TargetType.Player, Actors.GetActorId(TargetType.Player, target)) || Status.IsDestroyed(TargetType.Player, Actors.GetActorId(TargetType.Player, target)))
        {
            Utility.Console.Log("No damage: player " + target + " is not a target");
            return;
        }
        if (request.Shooter == target)
        {
            Utility.Console.Log("No damage: player " + target + " hit its own robot");
            return;
        }
        PlayerMachineSet machine = Machines.Get(TargetType.Player, target);
        var hit = new FasterList<BuffEntity>();
        int lost = 0;
        foreach (KeyValuePair<Byte3, int> cell in request.Hits)
        {
            WeaponMount mount = machine.GetMount(cell.Key);
            if (mount == null)
            {
                continue;
            }
            BuffEntity cube = mount.GetRangeData();
            int damage = cell.Value;
            ElectroplateCube plate = mount.GetCubeObject().GetComponentInChildren<ElectroplateCube>();
            ShieldController shield;
            if (plate != null && _shields.TryGetValue(plate, out shield))
            {
                damage = shield.Absorb(cube, damage);
            }
            int before = cube.Health;
            cube.Health = Mathf.Max(0, before - damage);
            lost += before - cube.Health;
            hit.Add(cube);
            Utility.Console.Log("Player " + target + " " + cube.GetCube().cubeType.name + " at " + cube.AnchorPoint.ToVector3() + ": health " + before + " -> " + cube.Health);
            if (cube.Health == 0)
            {
                Detach(machine, cube, mount.GetCubeObject());
            }
            else
            {
                _looks.ApplyDamage(cube);
                Audio.PlayDamagedCubeAudio(mount.GetCubeObject());
            }
        }
        int shooterId = Actors.GetActorId(TargetType.Player, request.Shooter);
        int targetId = Actors.GetActorId(TargetType.Player, target);
        if (hit.Count > 0)
        {
            Events.Hit((int)TargetType.Player, target, hit);
            if (Status.IsLocalPlayer(TargetType.Player, targetId))
            {
                Events.CubesDamaged(shooterId, hit, false);
            }
            else
            {
                Events.PlayerReceivedDamage(shooterId, targetId, hit, false);
            }
        }
        _onHealthChanged(shooterId, targetId, -lost, TargetType.Player);
        if (machine.GetCubes().Count == 0)
        {
            Status.SetDestroyed(TargetType.Player, targetId);
            Utility.Console.Log("Player " + target + "'s robot destroyed by player " + request.Shooter);
            Audio.PlayExplodeRobotSound(Players.GetGameObject(TargetType.Player, target));
            Events.MachineDestroyed(targetId, shooterId);
        }
    }

    private void Detach(PlayerMachineSet machine, BuffEntity cube, GameObject part)
    {
        machine.SetCell(cube.AnchorPoint, null, null);
        foreach (Byte3 cell in cube.ExtraCells)
        {
            machine.SetCell(cell, null, null);
        }
        machine.RemoveCube(cube);
        int lost;
        _lostHealth.TryGetValue(machine, out lost);
        _lostHealth[machine] = lost + cube.CubeMaxHealth;
        part.transform.SetParent(null, true);
        Utility.Console.Log(cube.GetCube().cubeType.name + " at " + cube.AnchorPoint.ToVector3() + " destroyed and detached");
        MachinePartDarkener darkener = part.AddComponent<MachinePartDarkener>();
        darkener.OnMachinePartDarkenerDestroyed += () =>
        {
            Utility.Console.Log(part.name + " faded away");
            Object.Destroy(part);
        };
        darkener.StartDarken(FadeTime, cube);
        darkener.PlayRepairAnimation();
    }
}
