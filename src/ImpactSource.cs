using UnityEngine;

/// <summary>
/// The source of a melee impact: the engine behind a tesla ram cube, which the cube hands its
/// lifecycle, collision, trigger, level-up and upgrade calls to. The ram's physics and hits are
/// not written yet, so those handlers do nothing.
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
    private OverclockerLevelData _levelData;
    private float _upgradeRatio;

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
    }

    public void OnDisable()
    {
    }

    public void OnDestroy()
    {
    }

    public void FixedUpdate()
    {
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
