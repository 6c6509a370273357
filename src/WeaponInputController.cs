using System.Collections.Generic;
using Simulation;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

/// <summary>
/// The local player's weapon input in Normal and Ranked battles. While fire (the first mouse
/// button) is held, each kind of weapon on the robot fires on the timing FireTimingData publishes
/// for as many weapons of that kind: lasers take turns, a shot each fire period; plasma cannons
/// fire a salvo, one launcher a flam period after another, then wait the fire period; rails fire
/// once the fire delay has passed, one rail each fire period, and a rail that fired reloads for the
/// reload time. A shot flies from its muzzle along the weapon's aim, and the first cube of another
/// robot within range takes the weapon's damage through PlayerDamageCommand. The modes that bind
/// their own bullet and laser controllers derive from it, each firing the kinds it handles; practice
/// fires its bots' weapons at their aim points with it too. Nano beams take turns on the lasers'
/// timing: a beam that reaches a robot of the player's team gives the cube it meets, then the cubes
/// beside it and the robot's other damaged cubes, the beam's damage in health through the healing
/// system, applied as a heal effect.
/// </summary>
internal class WeaponInputController : IInjectionAware, ITickable
{
    private const int FireButton = 6;
    private const float RepairTime = 0.5f;

    private readonly Dictionary<(int, WeaponCategory), float> _nextShot = new Dictionary<(int, WeaponCategory), float>();
    private readonly Dictionary<(int, WeaponCategory), int> _turn = new Dictionary<(int, WeaponCategory), int>();
    private bool _firing;
    private float _firingSince;
    private readonly Dictionary<int, float> _nextBeam = new Dictionary<int, float>();
    private int _beamTurn;
    private WeaponRaycast _aim;

    [Inject]
    internal IInputCharacterSource InputSource { private get; set; }

    [Inject]
    internal BaseStatus Status { private get; set; }

    [Inject]
    internal ActorIndexer Actors { private get; set; }

    [Inject]
    internal TargetEntryCache Machines { private get; set; }

    [Inject]
    internal PlayerSceneRegistry Players { private get; set; }

    [Inject]
    internal IObjectBuilder Builder { private get; set; }

    [Inject]
    internal HealingSystem Healing { private get; set; }

    [Inject]
    internal WeaponFireController WeaponFire { private get; set; }

    void IInjectionAware.OnDependenciesInjected()
    {
        InputSource.AddCharacterInputListener(OnInput);
        _aim = new WeaponRaycast(Players, Machines);
    }

    private void OnInput(InputCharacterData input)
    {
        bool firing = input.data[FireButton] > 0f;
        if (firing && !_firing)
        {
            _firingSince = Time.time;
        }
        _firing = firing;
    }

    public virtual void Tick(float deltaSec)
    {
        if (_firing && Status.IsLocalPlayerActive())
        {
            FireRobot(Actors.GetMachineId(TargetType.Player, Status.GetLocalPlayerId()), _firingSince, null);
        }
    }

    /// <summary>
    /// Fires the weapons of the robot of the index, firing since the time given, along their aim
    /// or at the aim point.
    /// </summary>
    protected void FireRobot(int index, float firingSince, Vector3? aimPoint)
    {
        if (!Players.GetGameObject(TargetType.Player, index).activeInHierarchy || Status.IsDestroyed(TargetType.Player, Actors.GetActorId(TargetType.Player, index)))
        {
            return;
        }
        var groups = new SortedDictionary<WeaponCategory, List<BaseWeapon>>();
        var beams = new List<BuffEntity>();
        foreach (BuffEntity cube in Machines.Get(TargetType.Player, index).GetCubes())
        {
            BaseWeapon weapon = cube.GetGameObject().GetComponentInChildren<BaseWeapon>();
            if (weapon is NanoBeam && Fires(weapon.category))
            {
                beams.Add(cube);
            }
            if (weapon == null || weapon is NanoBeam || !Fires(weapon.category))
            {
                continue;
            }
            if (!groups.ContainsKey(weapon.category))
            {
                groups[weapon.category] = new List<BaseWeapon>();
            }
            groups[weapon.category].Add(weapon);
        }
        foreach (KeyValuePair<WeaponCategory, List<BaseWeapon>> group in groups)
        {
            Fire(group.Key, group.Value, index, firingSince, aimPoint);
        }
        float nextBeam;
        _nextBeam.TryGetValue(index, out nextBeam);
        if (beams.Count > 0 && Time.time >= nextBeam)
        {
            Beam(beams[_beamTurn++ % beams.Count], index, nextBeam < firingSince);
            _nextBeam[index] = Time.time + GunTimingSettings.GetFirePeriod(beams.Count);
        }
    }

    private void Beam(BuffEntity cube, int index, bool starting)
    {
        BaseWeapon weapon = cube.GetGameObject().GetComponentInChildren<BaseWeapon>();
        Transform muzzle = weapon.GetWeaponBehaviour().Muzzle;
        int target;
        Byte3 cell;
        bool hit = _aim.Cast(muzzle.position, muzzle.forward, weapon.range, Players.GetGameObject(TargetType.Player, index), out target, out cell);
        var shot = new ShotInfo { isLocal = true, isStarting = starting, isVisible = true, isHit = hit, targetType = TargetType.Player };
        WeaponFire.FireNanoBeam(cube.AnchorPoint, index, shot, hit ? Players.GetGameObject(TargetType.Player, target).transform.TransformPoint(cell.ToVector3()) : muzzle.position + muzzle.forward * weapon.range);
        if (!hit || !Status.IsAlly(TargetType.Player, Actors.GetActorId(TargetType.Player, target)))
        {
            return;
        }
        var healed = new Dictionary<BuffEntity, int>();
        Healing.HealTargets(weapon.damage, TargetType.Player, target, Machines.Get(TargetType.Player, target).GetMount(cell).GetRangeData(), 0, ref healed);
        var heals = new List<HealEntry>();
        Healing.CollectHealEntries(target, healed, heals);
        Builder.Build<ApplyEffectCommand>().Inject(new ApplyEffectDependency { ActorId = Actors.GetActorId(TargetType.Player, target), Heals = heals, Duration = RepairTime }).Execute();
    }

    /// <summary>
    /// Whether this controller fires weapons of the kind; this one fires every kind.
    /// </summary>
    protected virtual bool Fires(WeaponCategory kind)
    {
        return true;
    }

    private void Fire(WeaponCategory kind, List<BaseWeapon> weapons, int index, float firingSince, Vector3? aimPoint)
    {
        float next;
        int turn;
        _nextShot.TryGetValue((index, kind), out next);
        _turn.TryGetValue((index, kind), out turn);
        float now = Time.time;
        int count = weapons.Count;
        if (now < next)
        {
            return;
        }
        switch (kind)
        {
            case WeaponCategory.LaserCannon:
                Shoot(weapons[turn % count], index, aimPoint);
                _turn[(index, kind)] = turn + 1;
                _nextShot[(index, kind)] = now + GunTimingSettings.GetFirePeriod(count);
                break;
            case WeaponCategory.PlasmaCannon:
                Shoot(weapons[turn % count], index, aimPoint);
                bool salvoDone = turn % count == count - 1;
                _turn[(index, kind)] = salvoDone ? 0 : turn % count + 1;
                _nextShot[(index, kind)] = now + (salvoDone ? PlasmaTimingSettings.GetFirePeriod(count) : PlasmaTimingSettings.FlamFirePeriod);
                break;
            case WeaponCategory.RailGun:
                BaseWeapon rail = weapons.Find(weapon => weapon.GetWeaponBehaviour().IsLoaded());
                if (now - firingSince < RailTimingSettings.FireDelay || rail == null)
                {
                    return;
                }
                Shoot(rail, index, aimPoint);
                rail.GetWeaponBehaviour().Reload(RailTimingSettings.GetReloadDuration(count));
                _nextShot[(index, kind)] = now + RailTimingSettings.GetFirePeriod(count);
                break;
        }
    }

    private void Shoot(BaseWeapon weapon, int index, Vector3? aimPoint)
    {
        WeaponBehaviour behaviour = weapon.GetWeaponBehaviour();
        Transform muzzle = behaviour.Muzzle;
        GameObject robot = Players.GetGameObject(TargetType.Player, index);
        Vector3 aim = aimPoint.HasValue ? aimPoint.Value - muzzle.position : muzzle.forward;
        int target;
        Byte3 cell;
        bool hit = _aim.Cast(muzzle.position, aim, weapon.range, robot, out target, out cell);
        if (behaviour is LaserCannonWeapon laser)
        {
            laser.Fire(TargetType.Player, false, true, Vector3.up, muzzle.position, weapon.range, hit, false, null);
        }
        else if (behaviour is RailGunWeapon railGun)
        {
            railGun.Fire(false, true, true, Vector3.up, muzzle.position, hit, false, null, TargetType.Player);
        }
        else if (behaviour is PlasmaCannonWeapon plasma)
        {
            plasma.Fire(muzzle.position, behaviour.GetPivotOffset(), Vector3.up, false, true, null, TargetType.Player);
        }
        behaviour.ApplyRecoil(robot.GetComponentInParent<Rigidbody>(), aim.normalized, muzzle.position);
        if (hit)
        {
            Builder.Build<PlayerDamageCommand>().Inject(new AttackRequest(target, index, new Dictionary<Byte3, int> { { cell, weapon.damage } })).Execute();
        }
    }
}
