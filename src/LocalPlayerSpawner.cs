using Svelto.IoC;
using UnityEngine;

/// <summary>
/// Puts the local player's robot into the match once its model is loaded and the round has
/// started: the first pooled copy goes to the spawn point, is registered under the player's id
/// and index as the match's join does, joins the match and is spawned. Another player who joins the
/// match later gets the second pooled copy, placed and registered the same way, and teleports in.
/// </summary>
internal sealed class LocalPlayerSpawner : IInjectionAware
{
    private const int PooledCopy = 0;
    private const int OtherPooledCopy = 1;

    private bool _loaded;
    private System.Action _spawn;

    [Inject] internal MachineModelLoader Loader { private get; set; }
    [Inject] internal BaseStatus Status { private get; set; }
    [Inject] internal ActorIndexer Actors { private get; set; }
    [Inject] internal PlayerSceneRegistry Players { private get; set; }
    [Inject] internal TargetEntryCache Targets { private get; set; }
    [Inject] internal ActorRegistry Registry { private get; set; }
    [Inject] internal MachineEvents Machines { private get; set; }
    [Inject] internal BattleServices PlayerNames { private get; set; }
    [Inject] internal IObjectBuilder Builder { private get; set; }
    [Inject] internal GameEventBus PlayerEvents { private get; set; }

    void IInjectionAware.OnDependenciesInjected()
    {
        Loader.AddLoadedListener(OnLoaded);
    }

    public void Spawn(int playerId, int index, string playerName, Vector3 position)
    {
        _spawn = () => Place(playerId, index, playerName, position, true);
        if (_loaded)
        {
            _spawn();
        }
    }

    /// <summary>
    /// Another player of the match, which joins once the local player's robot is in.
    /// </summary>
    public void SpawnOther(int playerId, int index, string playerName, Vector3 position)
    {
        Place(playerId, index, playerName, position, false);
    }

    /// <summary>
    /// A built robot joins the match as the player of the id at the index: it is registered where
    /// the match's targets and bodies are looked up, the local player's as the machine its input
    /// drives, and another player's as connected.
    /// </summary>
    public void Join(MatchMachine machine, int playerId, int index, string playerName, bool local)
    {
        SpawnedMachine built = machine.Spawned[0];
        PlayerNames.SetPlayerName(playerId, playerName);
        Actors.SetActorId(TargetType.Player, index, playerId);
        Players.Add(TargetType.Player, index, built.Root);
        Targets.Put(TargetType.Player, index, built.MachineSet);
        Registry.Register(TargetType.Player, index, machine.GraphRecord);
        if (local)
        {
            Machines.Register(built.Root, built.Info, true);
        }
        PlayerEvents.PlayerJoined(new SlotInfo(playerId, playerName, index, true, machine, false));
        if (!local)
        {
            Status.RegisterTarget(TargetType.Player, playerId);
        }
    }

    private void OnLoaded()
    {
        _loaded = true;
        if (_spawn != null)
        {
            _spawn();
        }
    }

    private void Place(int playerId, int index, string playerName, Vector3 position, bool local)
    {
        MatchMachine machine = Loader.GetMachine(local ? PooledCopy : OtherPooledCopy);
        machine.Spawned[0].Root.transform.position = position;
        if (local)
        {
            Status.SetLocalPlayerId(playerId);
        }
        Join(machine, playerId, index, playerName, local);
        Utility.Console.Log((local ? "Local player " : "Player ") + playerId + " (" + playerName + ") spawns at " + position);
        if (local)
        {
            Builder.Build<PlayerSpawnStep>().Execute();
        }
        else
        {
            Builder.Build<TeleportPlayerCommand>(new object[] { playerId }).Execute();
        }
    }
}
