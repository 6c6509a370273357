using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The source of a melee impact: the engine behind a tesla ram cube, which the cube hands its
/// lifecycle, collision, trigger, level-up and upgrade calls to. Robots keep no colliders of their
/// own, only their grids of cubes, so the engine's contacts never report one: each physics step
/// the ram looks for other robots' cubes inside its blades and arms. A cube it newly touches is
/// damaged by the cube's damage, times the overclock level's factor, and its robot is pushed away.
/// Impacts of this ram replayed from the network play its impact sound.
/// </summary>
internal sealed class ImpactSource
{
    private readonly TargetEntryCache _machines;
    private readonly BaseStatus _baseStatus;
    private readonly ActorIndexer _actorIndexer;
    private readonly IPlayerBodyProvider _bodies;
    private readonly PlayerSceneRegistry _players;
    private readonly IDamageService _damage;
    private readonly IObjectBuilder _commandBuilder;
    private readonly GameObjectPool _objectPool;
    private readonly WeaponFireController _weaponFire;
    private readonly IUpgradeService _upgrades;
    private readonly IScoreService _score;
    private readonly IBuffsReceiver _buffs;
    private readonly string _audioLoop;

    private Simulation.CubeTeslaRam _cube;
    private OverclockerLevelData _levelData = new OverclockerLevelData();
    private float _upgradeRatio;
    private WeaponRaycast _reach;
    private HashSet<(int, Byte3)> _touching = new HashSet<(int, Byte3)>();

    public ImpactSource(TargetEntryCache machines, BaseStatus baseStatus, ActorIndexer actorIndexer, IPlayerBodyProvider bodies, PlayerSceneRegistry players, IDamageService damage, IObjectBuilder commandBuilder, GameObjectPool objectPool, WeaponFireController weaponFire, IUpgradeService upgrades, IScoreService score, IBuffsReceiver buffs, string audioLoop)
    {
        _machines = machines;
        _baseStatus = baseStatus;
        _actorIndexer = actorIndexer;
        _bodies = bodies;
        _players = players;
        _damage = damage;
        _commandBuilder = commandBuilder;
        _objectPool = objectPool;
        _weaponFire = weaponFire;
        _upgrades = upgrades;
        _score = score;
        _buffs = buffs;
        _audioLoop = audioLoop;
    }

    /// <summary>
    /// Keeps the cube, whose inspector values tune the ram.
    /// </summary>
    public void Start(Simulation.CubeTeslaRam cube)
    {
        _cube = cube;
        _reach = new WeaponRaycast(_players, _machines);
    }

    public void LevelUp(OverclockerLevelData data)
    {
        _levelData = data;
    }

    public void Upgrade(float ratio)
    {
        _upgradeRatio = ratio;
    }

    public void OnEnable()
    {
        _weaponFire.AddImpactListener(OnImpactReplayed);
    }

    public void OnDisable()
    {
        _weaponFire.RemoveImpactListener(OnImpactReplayed);
        _touching.Clear();
    }

    public void OnDestroy()
    {
        _weaponFire.RemoveImpactListener(OnImpactReplayed);
    }

    public void FixedUpdate()
    {
        GameObject robot = _cube.transform.root.gameObject;
        var touching = new HashSet<(int, Byte3)>();
        foreach (Collider[] part in new[] { _cube.colliders.blades, _cube.colliders.leftArm, _cube.colliders.rightArm })
        {
            foreach (Collider collider in part)
            {
                int target;
                Byte3 cell;
                if (_reach.Overlap(collider.bounds, robot, out target, out cell))
                {
                    touching.Add((target, cell));
                }
            }
        }
        foreach ((int, Byte3) contact in touching)
        {
            if (!_touching.Contains(contact))
            {
                Hit(robot, contact.Item1, contact.Item2);
            }
        }
        _touching = touching;
    }

    private void Hit(GameObject robot, int target, Byte3 cell)
    {
        int shooter = _actorIndexer.GetMachineId(TargetType.Player, _players.TargetId(TargetType.Player, robot));
        int damage = Mathf.RoundToInt(_cube.damage * _levelData.teslaRamDamage);
        Utility.Console.Log("Tesla ram of " + robot.name + " rams player " + target + " at " + cell.ToVector3() + " for " + damage);
        Fabric.EventManager.Instance.PostEvent(_cube.effects.AudioOnImpact, Fabric.EventAction.PlaySound, null, _cube.gameObject);
        _damage.ApplyDamage(new AttackRequest(target, shooter, new Dictionary<Byte3, int> { { cell, damage } }));
        Rigidbody body = _bodies.GetRigidbody(TargetType.Player, target);
        body.AddForceAtPosition(_cube.transform.forward * _cube.forceMagnitude, body.transform.TransformPoint(cell.ToVector3()));
    }

    private void OnImpactReplayed(ImpactSource source, Vector3 offset, TargetType targetType)
    {
        if (source == this)
        {
            Utility.Console.Log("Tesla ram of " + _cube.transform.root.name + " impact replayed");
            Fabric.EventManager.Instance.PostEvent(_cube.effects.AudioOnImpact, Fabric.EventAction.PlaySound, null, _cube.gameObject);
        }
    }

    public void OnCollisionEnter(Collision collision)
    {
    }

    public void OnCollisionExit(Collision collision)
    {
    }

    public void OnCollisionStay(Collision collision)
    {
    }

    public void OnTriggerEnter(Collider collider)
    {
    }

    public void OnTriggerExit(Collider collider)
    {
    }

    public void OnTriggerStay(Collider collider)
    {
    }
}
