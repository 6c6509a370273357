/*
 * Turns battle callbacks into named events with string payloads and hands each one to a native
 * event trigger keyed by the current room id. At injection it checks whether the overlay process
 * runs. Only then does SetBattleLeftObserver subscribe the handlers, and a database-nuked callback
 * can later turn every send into a no-op. Some handlers send at once, while damage totals are
 * summed per sender and target and flushed by Tick about once per second. TwoTeamsModesEvents
 * tracks which opponents are near each local-team player and turns aged heal entries into
 * end-of-heal events. Every payload is built in one static StringBuilder shared by all sends.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using OWGameEvents;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

internal class OWRunTimeDataCollector : IInjectionAware, IWaitForFrameworkDestruction, ITickable, ITickableBase
{
    /// <summary>
    /// Compared against the fraction returned by GetPlayerHealthPercentage. Payloads report that
    /// fraction times 100, so a fraction of 0.2 is sent as 20.
    /// </summary>
    protected const float DEATH_THRESHOLD = .25f;
    /// <summary>
    /// Seconds a heal entry must sit in _healedAtTimeList without a new heal before its end event
    /// is sent and the entry is dropped.
    /// </summary>
    protected const float SEND_RATE = .5f;
    
    protected const float BASE_AREA_RAY_SQUARED = 22500;
    /// <summary>
    /// Squared distance between centers of mass, compared without a square root. An offset of (30,
    /// 40, 0) gives 900 + 1600 = 2500, which is not below the limit, so those two players do not
    /// count as near.
    /// </summary>
    protected const float ENEMY_PLAYER_MAX_DISTANCE_SQUARED = 2500;
    /// <summary>
    /// Starting value of both base event timers, which TwoTeamsModesEvents advances by dt.
    /// </summary>
    protected const float BASE_EVENTS_TIME = 5f;
    /// <summary>
    /// Seconds between flushes of the summed damage in Tick.
    /// </summary>
    protected const float DAMAGE_EVENTS_SEND_RATE = 1f;
    
    protected HashSet<int> _enemyPlayersAttackingBase = new HashSet<int>();
    /// <summary>
    /// Key is a local-team player id and value is the set of opponent ids currently in range of it.
    /// An empty set means no opponent is near.
    /// </summary>
    protected Dictionary<int, HashSet<int>> _playersNearEnemies = new Dictionary<int, HashSet<int>>();
    // key is the id of the player attacking, the value is the id of the player attacked
    protected Dictionary<int, int> _attackingAttackedList = new Dictionary<int, int>();
    /// <summary>
    /// Key is a healed player id and value is the seconds since its last heal, reset to zero on
    /// every new heal.
    /// </summary>
    protected Dictionary<int, float> _healedAtTimeList = new Dictionary<int, float>();
    // the ids of the players that have been attacked and are near death
    protected HashSet<int> _playersNearDeath = new HashSet<int>();
    /// <summary>
    /// Maps sender id to target id to the summed health change. Magnitudes arrive negative, so
    /// totals are negative: two hits of -30 and -20 store -50.
    /// </summary>
    protected Dictionary<int, Dictionary<int, float>> _damageDataDictionary = new Dictionary<int, Dictionary<int, float>>();
    /// <summary>
    /// Maps sender id to target id to the summed base health of the cubes the sender damaged.
    /// Flushed only alongside matching entries of _damageDataDictionary.
    /// </summary>
    protected Dictionary<int, Dictionary<int, float>> _cpuDamageDataDictionary = new Dictionary<int, Dictionary<int, float>>();
    
    /// <summary>
    /// Scratch key lists that let TwoTeamsModesEvents change _healedAtTimeList after enumerating
    /// it, since changing a Dictionary while it is enumerated can throw. Being static, they are
    /// shared by every instance.
    /// </summary>
    private static List<int> toBeRemovedForHealedAtTimeList = new List<int>();
    private static List<int> toBeIncrementedForHealedAtTimeList = new List<int>();
    /// <summary>
    /// Shared by every send. SendGameEvent clears it before appending, so its content is only valid
    /// until the next send.
    /// </summary>
    protected internal static StringBuilder _builder = new StringBuilder();
    
    /// <summary>
    /// Cleared for good by DisableDataCollection, after which SendGameEvent drops every event.
    /// </summary>
    protected internal bool _databaseOpened = true;
    protected int _myTeamBaseHealth;
    protected int _enemyTeamBaseHealth;
    protected int _myBaseNearDeathThreshold;
    protected int _enemyBaseNearDeathThreshold;
    protected float _myBaseEventsTimer = BASE_EVENTS_TIME;
    protected float _enemyBaseEventsTimer = BASE_EVENTS_TIME;
    protected float _damageEventsTimer;
    protected bool _overwolfRunning;
    protected Simulation.BattleLeftEventObserver battleLeftObserver;

    /// <summary>
    /// The process check runs once, at injection. If the overlay is not running, the
    /// store-destroyed callback is never hooked and no event is listened to.
    /// </summary>
    void IInjectionAware.OnDependenciesInjected()
    {
        // The result is read by SetBattleLeftObserver and TwoTeamsModesEvents and is not checked
        // again during the battle.
        _overwolfRunning = Native.IsProcessRunning(StringDecoder.GetString(28964665));
        
        if (!_overwolfRunning)
            return;
        
        // The callback removes itself on its first call, so data collection is disabled at most
        // once.
        GameEventsSource.OnDatabaseNukedEvent(DisableDataCollection);
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        UnregisterFromEvents();
    }

    /// <summary>
    /// Set by the injection container. OnDependenciesInjected already uses GameEventsSource, so
    /// injection must be complete by the time it runs.
    /// </summary>
    [Inject] internal BaseStatus TargetRegistry { get; set; }
    [Inject] internal IPlayerAttackEvents PlayerAttackEvents { get; set; }
    [Inject] internal IPlayerHealthService PlayerHealthService { get; set; }
    [Inject] internal IBaseStateEvents BaseStateEvents { get; set; }
    [Inject] internal IBattleServices PlayerIdFormatter { get; set; }
    [Inject] internal EventBus DamageEvents { get; set; }
    [Inject] internal IPlayerBodyProvider PlayerBodyProvider { get; set; }
    [Inject] internal CountdownTicker TimeSource { get; set; }
    [Inject] internal IGameEventsSource GameEventsSource { get; set; }
    [Inject] internal ICharacterEventsSource CharacterEventsSource { get; set; }
    [Inject] internal ActorIndexer PlayerEntityMapper { get; set; }
    [Inject] internal IPauseMenuController PauseMenuController { get; set; }
    [Inject] internal IAttackStateEvents AttackStateEvents { get; set; }
    [Inject] internal ICubeDamageTable CubeDamageTable { get; set; }
    [Inject] internal GameEventBus PlayerRemovalEvents { get; set; }
    [Inject] internal IPlayerValidator PlayerValidator { get; set; }
    
    /// <summary>
    /// Registration into the event sources happens here rather than at injection, and only when the
    /// overlay runs. Calling this twice subscribes every handler twice.
    /// </summary>
    public void SetBattleLeftObserver(Simulation.BattleLeftEventObserver battleLeftEventObserver)
    {
        battleLeftObserver = battleLeftEventObserver;
        if (_overwolfRunning)
            RegisterToEvents();
    }

    protected virtual void RegisterToEvents()
    {
        CharacterEventsSource.OnEntityRegistered(HandleOnEntityRegistered);
        PlayerHealthService.OnPlayerHealthChanged(HandleOnPlayerHealthChanged);
        DamageEvents.OnPlayerReceivedDamage(CollectPlayerReceivedDamage);
        // The cube-damage callback carries no target id, so its totals are booked against the
        // local player id as target. Unlike CollectPlayerReceivedDamage, it makes no sender check.
        // Each damaged cube adds its base health from CubeDamageTable, so cubes worth 100 and 250
        // add 350.
        DamageEvents.OnCubesDamaged(
            (senderId, deltaDescriptors, ignoreShield) =>
            {
                var myPlayerId = TargetRegistry.GetLocalPlayerId();

                if (!_cpuDamageDataDictionary.ContainsKey(senderId))
                    _cpuDamageDataDictionary.Add(senderId, new Dictionary<int, float>());

                if (!_cpuDamageDataDictionary[senderId].ContainsKey(myPlayerId))
                    _cpuDamageDataDictionary[senderId].Add(myPlayerId, 0);
                
                foreach (var deltaData in deltaDescriptors)
                    _cpuDamageDataDictionary[senderId][myPlayerId] +=
                        CubeDamageTable.GetBaseCubeHealthValue(deltaData.GetCube().cubeType.ID);
            }
        );
        PlayerRemovalEvents.AddPlayerLeftListener(HandleOnBattleLeft);
        AttackStateEvents.OnAttackStateChanged(HandleOnAttackStateChanged);
        PlayerAttackEvents.OnPlayerKilled(HandleOnPlayerKilled);
        BaseStateEvents.OnCaptureStarted(HandleOnCaptureStarted);
        BaseStateEvents.OnCaptureStopped(HandleOnCaptureStopped);
    }

    private void SendGameEvent(string eventName, string[] data)
    {
        // Events raised after DisableDataCollection end here, before any string work.
        if (!_databaseOpened)
            return;

        // Pieces are joined with no separator; every separator is itself an element of the data
        // array.
        _builder.Length = 0;
        for (int i = 0; i < data.Length; i++)
            _builder.Append(data[i]);

        OwGameEventsDllWrapper.OwGameEvent owGameEvent = new OwGameEventsDllWrapper.OwGameEvent();

        // Name and payload are both converted to the ANSI form the native struct takes. The event
        // goes to the room id that GameEventsSource reports at the moment of the call.
        owGameEvent.SetName(PlayerRootLocator.StringToOVAnsiString(eventName));
        owGameEvent.SetData(PlayerRootLocator.StringToOVAnsiString(_builder.ToString()));
        OwGameEventsDllWrapper.owgame_events_trigger_event(GameEventsSource.GetRoomId(), ref owGameEvent);
    }

    private void HandleOnCaptureStopped(int playerId)
    {
        // Payload layout is an opening piece, a label, the player id wrapped by the same piece on
        // each side, a separator, the timestamp from TimeSource, and a closing piece.
        // HandleOnCaptureStarted uses the same layout with a different event name and label.
        SendGameEvent(StringDecoder.GetString(28955773), new[]
        {
            StringDecoder.GetString(28955785),
            StringDecoder.GetString(28955792),
            StringDecoder.GetString(28889728),
            PlayerIdFormatter.GetPlayerId(playerId),
            StringDecoder.GetString(28889728),
            StringDecoder.GetString(28867264),
            StringDecoder.GetString(28955820),
            TimeSource.GetTime().ToString(),
            StringDecoder.GetString(28955838)
        });
    }

    private void HandleOnCaptureStarted(int playerId)
    {
        SendGameEvent(StringDecoder.GetString(28955841), new[]
        {
            StringDecoder.GetString(28955785),
            StringDecoder.GetString(28955869),
            StringDecoder.GetString(28889728),
            PlayerIdFormatter.GetPlayerId(playerId),
            StringDecoder.GetString(28889728),
            StringDecoder.GetString(28867264),
            StringDecoder.GetString(28955820),
            TimeSource.GetTime().ToString(),
            StringDecoder.GetString(28955838)
        });
    }

    private void HandleOnPlayerKilled(int destroyedPlayerId, int killerId)
    {
        // Lists the destroyed player first and the killer second, each wrapped the same way as a
        // single id.
        SendGameEvent(StringDecoder.GetString(28955893), new[]
        {
            StringDecoder.GetString(28955785),
            StringDecoder.GetString(28955905),
            StringDecoder.GetString(28889728),
            PlayerIdFormatter.GetPlayerId(destroyedPlayerId),
            StringDecoder.GetString(28889728),
            StringDecoder.GetString(28867264),
            StringDecoder.GetString(28955929),
            StringDecoder.GetString(28889728),
            PlayerIdFormatter.GetPlayerId(killerId),
            StringDecoder.GetString(28889728),
            StringDecoder.GetString(28867264),
            StringDecoder.GetString(28955820),
            TimeSource.GetTime().ToString(),
            StringDecoder.GetString(28955838)
        });

        // Dropping the destroyed player lets HandleDamagingCase send a new near-death event once
        // that player falls below DEATH_THRESHOLD again.
        _playersNearDeath.Remove(destroyedPlayerId);
    }

    private void HandleOnAttackStateChanged(bool isAttacking)
    {
        // The flag only picks between two event names; the payload carries the timestamp alone.
        string eventName = isAttacking ? StringDecoder.GetString(28955957) : StringDecoder.GetString(28955962);

        SendGameEvent(eventName, new[]
        {
            StringDecoder.GetString(28955785),
            StringDecoder.GetString(28955820),
            TimeSource.GetTime().ToString(),
            StringDecoder.GetString(28955838)
        });
    }

    protected virtual void UnregisterFromEvents()
    {
        CharacterEventsSource.StopListenToEntityRegistered(HandleOnEntityRegistered);
        PlayerHealthService.StopListenToPlayerHealthChanged(HandleOnPlayerHealthChanged);
        PlayerRemovalEvents.RemovePlayerLeftListener(HandleOnBattleLeft);
        AttackStateEvents.StopListenToAttackStateChanged(HandleOnAttackStateChanged);
        PlayerAttackEvents.StopListenToPlayerKilled(HandleOnPlayerKilled);
        BaseStateEvents.StopListenToCaptureStarted(HandleOnCaptureStarted);
        BaseStateEvents.StopListenToCaptureStopped(HandleOnCaptureStopped);
    }

    private void CollectPlayerReceivedDamage(int senderId, int playerId, FasterList<BuffEntity> deltaDescriptors, bool ignoreShield)
    {
        // Damage from senders that are not connected players is not counted.
        if (!TargetRegistry.IsConnected(TargetType.Player, senderId))
            return;

        if (!_cpuDamageDataDictionary.ContainsKey(senderId))
            _cpuDamageDataDictionary.Add(senderId, new Dictionary<int, float>());

        if (!_cpuDamageDataDictionary[senderId].ContainsKey(playerId))
            _cpuDamageDataDictionary[senderId].Add(playerId, 0);

        // Adds each damaged cube's base health, not the health actually removed.
        foreach (var deltaData in deltaDescriptors)
            _cpuDamageDataDictionary[senderId][playerId] += CubeDamageTable.GetBaseCubeHealthValue(deltaData.GetCube().cubeType.ID);
    }

    public virtual void Tick(float dt)
    {
        // The timer keeps growing while nothing is pending, so the first damage after a quiet
        // spell is flushed on the very next tick.
        _damageEventsTimer += dt;
        
        if (_damageEventsTimer >= DAMAGE_EVENTS_SEND_RATE && _damageDataDictionary.Count > 0)
        {
            foreach (var kvp in _damageDataDictionary)
            {
                foreach (var kvp2 in kvp.Value)
                {
                    // Each pair is reported from the target's side. When the target is a connected
                    // player, the event names the sender; otherwise it names the target. The value
                    // sent is the summed negative magnitude.
                    var isTargetAPlayer = TargetRegistry.IsConnected(TargetType.Player, kvp2.Key);
                    
                    if (isTargetAPlayer)
                    {
                        SendGameEvent(StringDecoder.GetString(28955978), new[]
                        {
                            StringDecoder.GetString(28955785),
                            StringDecoder.GetString(28956007),
                            kvp2.Value.ToString(),
                            StringDecoder.GetString(28867264),
                            StringDecoder.GetString(28955929),
                            StringDecoder.GetString(28889728),
                            PlayerIdFormatter.GetPlayerId(kvp.Key),
                            StringDecoder.GetString(28889728),
                            StringDecoder.GetString(28867264),
                            StringDecoder.GetString(28955820),
                            TimeSource.GetTime().ToString(),
                            StringDecoder.GetString(28955838)
                        });
                    }
                    else
                    {
                        SendGameEvent(StringDecoder.GetString(28956025), new[]
                        {
                            StringDecoder.GetString(28955785),
                            StringDecoder.GetString(28956007),
                            kvp2.Value.ToString(),
                            StringDecoder.GetString(28867264),
                            StringDecoder.GetString(28956042),
                            StringDecoder.GetString(28889728),
                            PlayerIdFormatter.GetPlayerId(kvp2.Key),
                            StringDecoder.GetString(28889728),
                            StringDecoder.GetString(28867264),
                            StringDecoder.GetString(28955820),
                            TimeSource.GetTime().ToString(),
                            StringDecoder.GetString(28955838)
                        });
                    }

                    // Cube totals are sent only for pairs that also have a health total. Cube
                    // entries with no matching pair are cleared below without being sent.
                    if (_cpuDamageDataDictionary.ContainsKey(kvp.Key) && _cpuDamageDataDictionary[kvp.Key].ContainsKey(kvp2.Key))
                    {
                        float cubeDamage = _cpuDamageDataDictionary[kvp.Key][kvp2.Key];
                        if (isTargetAPlayer)
                        {
                            SendGameEvent(StringDecoder.GetString(28956070), new[]
                            {
                                StringDecoder.GetString(28955785),
                                StringDecoder.GetString(28956095),
                                cubeDamage.ToString(),
                                StringDecoder.GetString(28867264),
                                StringDecoder.GetString(28955929),
                                StringDecoder.GetString(28889728),
                                PlayerIdFormatter.GetPlayerId(kvp.Key),
                                StringDecoder.GetString(28889728),
                                StringDecoder.GetString(28867264),
                                StringDecoder.GetString(28955820),
                                TimeSource.GetTime().ToString(),
                                StringDecoder.GetString(28955838)
                            });
                        }
                        else
                        {
                            SendGameEvent(StringDecoder.GetString(28956114), new[]
                            {
                                StringDecoder.GetString(28955785),
                                StringDecoder.GetString(28956095),
                                cubeDamage.ToString(),
                                StringDecoder.GetString(28867264),
                                StringDecoder.GetString(28956042),
                                StringDecoder.GetString(28889728),
                                PlayerIdFormatter.GetPlayerId(kvp2.Key),
                                StringDecoder.GetString(28889728),
                                StringDecoder.GetString(28867264),
                                StringDecoder.GetString(28955820),
                                TimeSource.GetTime().ToString(),
                                StringDecoder.GetString(28955838)
                            });
                        }
                    }
                }
            }

            _damageDataDictionary.Clear();
            _cpuDamageDataDictionary.Clear();
            // The timer is reset rather than reduced by the rate. A timer at 0.98 plus dt 0.05
            // reaches 1.03, flushes, and restarts at 0, losing the extra 0.03.
            _damageEventsTimer = 0;
        }
    }

    /// <summary>
    /// Runs proximity checks between the local team's active players and the running players, then
    /// ages pending heal entries. Only while the overlay runs; then timers advance by dt on every call.
    /// </summary>
    protected void TwoTeamsModesEvents(float dt)
    {
        if (!_overwolfRunning)
            return;

        // Advanced on every call that passes the overlay check; neither timer is reset in this
        // method.
        _myBaseEventsTimer += dt;
        _enemyBaseEventsTimer += dt;

        // This is the full running-player list; the local team's players are skipped below, so only
        // opponents are tested for distance.
        List<int> opponentsPlayersIndex = TargetRegistry.GetCurrentlyRunningPlayersList(TargetType.Player);
        // Team of the local player; any running player with the same team index is treated as own
        // side.
        var myTeamIndex = TargetRegistry.GetTeamIndex(TargetType.Player, TargetRegistry.GetLocalPlayerId());
        ReadOnlyCollection<int> myPlayersIndex = TargetRegistry.GetCurrentlyActivePlayers(TargetType.Player, myTeamIndex);
        
        for (int indexMine = myPlayersIndex.Count - 1; indexMine >= 0; indexMine--)
        {
            // Reset for each local player so the set from the previous iteration is not reused for
            // this one.
            HashSet<int> collidingPrefabsUniqueIds = null;
            var uniqueSimIdMine = myPlayersIndex[indexMine];
            // Inactive local-team players are skipped, and their proximity sets keep whatever they
            // held.
            var isTankActive = PlayerValidator.IsPlayerActive(TargetType.Player, uniqueSimIdMine);
         
            if (isTankActive)
            {
                // The simulation id is mapped to a machine id before the rigidbody lookup. A
                // player without a body is skipped.
                var myUnityId = PlayerEntityMapper.GetMachineId(TargetType.Player, uniqueSimIdMine);
                var rbMine = PlayerBodyProvider.GetRigidbody(TargetType.Player, myUnityId);
             
                if (rbMine == null)
                    continue;
             
                for (int indexOpponent = opponentsPlayersIndex.Count - 1; indexOpponent >= 0; indexOpponent--)
                {
                    var uniqueSimIdOp = opponentsPlayersIndex[indexOpponent];
                    // Own-side entries in the running list are skipped here.
                    if (TargetRegistry.GetTeamIndex(TargetType.Player, uniqueSimIdOp) == myTeamIndex)
                        continue;
                    var isTankActiveOp = PlayerValidator.IsPlayerActive(TargetType.Player, uniqueSimIdOp);
                 
                    // Inactive opponents, and those without a body, leave this player's set
                    // unchanged for them.
                    if (isTankActiveOp)
                    {
                        var opponentUnityId = PlayerEntityMapper.GetMachineId(TargetType.Player, uniqueSimIdOp);
                        var rbOp = PlayerBodyProvider.GetRigidbody(TargetType.Player, opponentUnityId);
                     
                        if (rbOp == null)
                            continue;

                        // Uses centers of mass, so body size or shape does not affect the result.
                        var distanceSqr = (rbMine.worldCenterOfMass - rbOp.worldCenterOfMass).sqrMagnitude;
                     
                        if (distanceSqr < ENEMY_PLAYER_MAX_DISTANCE_SQUARED)
                        {
                            // The event fires only when this player goes from no opponent in range
                            // to one. With A already in the set, B coming near is added silently.
                            // TryGetValue leaves the variable null when there is no entry, which
                            // is what the next check tests.
                            if (!_playersNearEnemies.TryGetValue(uniqueSimIdMine, out collidingPrefabsUniqueIds)
                                || collidingPrefabsUniqueIds.Count == 0)
                            {
                                if (collidingPrefabsUniqueIds == null)
                                {
                                    collidingPrefabsUniqueIds = new HashSet<int>();
                                    // The new set is stored before it is filled, so the Add below
                                    // updates the dictionary's own set.
                                    _playersNearEnemies.Add(uniqueSimIdMine, collidingPrefabsUniqueIds);
                                }

                                SendGameEvent(StringDecoder.GetString(28956139), new[]
                                {
                                    StringDecoder.GetString(28955785),
                                    StringDecoder.GetString(28955148),
                                    StringDecoder.GetString(28889728),
                                    PlayerIdFormatter.GetPlayerId(uniqueSimIdMine),
                                    StringDecoder.GetString(28889728),
                                    StringDecoder.GetString(28867264),
                                    StringDecoder.GetString(28955166),
                                    StringDecoder.GetString(28889728),
                                    PlayerIdFormatter.GetPlayerId(uniqueSimIdOp),
                                    StringDecoder.GetString(28889728),
                                    StringDecoder.GetString(28867264),
                                    StringDecoder.GetString(28955820),
                                    TimeSource.GetTime().ToString(),
                                    StringDecoder.GetString(28955838)
                                });
                            }

                            if (!collidingPrefabsUniqueIds.Contains(uniqueSimIdOp))
                                collidingPrefabsUniqueIds.Add(uniqueSimIdOp);
                        }
                        // player isn't near an opponent
                        else if (_playersNearEnemies.TryGetValue(uniqueSimIdMine, out collidingPrefabsUniqueIds))
                            collidingPrefabsUniqueIds.Remove(uniqueSimIdOp);
                    }
                }
            }
        }

        // The scratch lists are static and still hold keys from the previous call, so they are
        // cleared before use.
        toBeRemovedForHealedAtTimeList.Clear();
        toBeIncrementedForHealedAtTimeList.Clear();

        foreach (var kvp in _healedAtTimeList)
        {
            var newTime = kvp.Value + dt;
            // Uses the advanced time without storing it. An entry at 0.45 with dt 0.1 reaches 0.55
            // and ends now; an entry at 0.2 moves to 0.3 in the loop below. A burst of heals
            // closer than 0.5 s apart keeps resetting the entry, so it yields one start event and
            // one end event.
            if (newTime >= SEND_RATE)
            {
                // The end event names the healed id either way. Its event name and label depend on
                // whether that id is a connected player.
                if (!TargetRegistry.IsConnected(TargetType.Player, kvp.Key))
                {
                    SendGameEvent(StringDecoder.GetString(28955176), new[]
                    {
                        StringDecoder.GetString(28955785),
                        StringDecoder.GetString(28956042),
                        StringDecoder.GetString(28889728),
                        PlayerIdFormatter.GetPlayerId(kvp.Key),
                        StringDecoder.GetString(28889728),
                        StringDecoder.GetString(28867264),
                        StringDecoder.GetString(28955820),
                        TimeSource.GetTime().ToString(),
                        StringDecoder.GetString(28955838)
                    });
                }
                else
                {
                    SendGameEvent(StringDecoder.GetString(28955205), new[]
                    {
                        StringDecoder.GetString(28955785),
                        StringDecoder.GetString(28955929),
                        StringDecoder.GetString(28889728),
                        PlayerIdFormatter.GetPlayerId(kvp.Key),
                        StringDecoder.GetString(28889728),
                        StringDecoder.GetString(28867264),
                        StringDecoder.GetString(28955820),
                        TimeSource.GetTime().ToString(),
                        StringDecoder.GetString(28955838)
                    });
                }
                toBeRemovedForHealedAtTimeList.Add(kvp.Key);
            }
            else
            {
                toBeIncrementedForHealedAtTimeList.Add(kvp.Key);
            }
        }
        for (int i = toBeRemovedForHealedAtTimeList.Count - 1; i >= 0; i--)
        {
            _healedAtTimeList.Remove(toBeRemovedForHealedAtTimeList[i]);
        }
        for (int i = toBeIncrementedForHealedAtTimeList.Count - 1; i >= 0; i--)
        {
            _healedAtTimeList[toBeIncrementedForHealedAtTimeList[i]] += dt;
        }
    }

    private void HandleOnEntityRegistered(IEntityEvent entity)
    {
        // Character entities get death and revive hooks, and base-capture entities get a capture
        // hook. Any other entity is ignored.
        if (entity is ICharacterEvents characterEvents)
        {
            characterEvents.OnDied(CollectTankDeathEvent);
            characterEvents.OnRevived(() =>
            {
                // The revive payload carries only the timestamp, with no player id.
                SendGameEvent(StringDecoder.GetString(28955550), new[]
                {
                    StringDecoder.GetString(28955785),
                    StringDecoder.GetString(28955820),
                    TimeSource.GetTime().ToString(),
                    StringDecoder.GetString(28955838)
                });
            });
        }
        else if (entity is IBaseCaptureEvents baseCaptureEvents)
        {
            baseCaptureEvents.OnBaseCaptured(() =>
            {
                // The capture payload likewise carries only the timestamp.
                SendGameEvent(StringDecoder.GetString(28955570), new[]
                {
                    StringDecoder.GetString(28955785),
                    StringDecoder.GetString(28955820),
                    TimeSource.GetTime().ToString(),
                    StringDecoder.GetString(28955838)
                });
            });
        }
    }

    protected virtual void HandleOnPlayerHealthChanged(int sender, int player, int magnitude, TargetType targetType)
    {
        // Both checks run before the sign is known and are passed down, so the two paths do not
        // repeat them.
        bool isSenderAPlayer = TargetRegistry.IsConnected(TargetType.Player, sender);

        bool isPlayerAPlayer = TargetRegistry.IsConnected(TargetType.Player, player);

        _builder.Length = 0;
        
        // A positive magnitude is a heal and a negative one is damage. Zero matches neither case
        // and sends nothing.
        switch (true)
        {
            case var _ when magnitude > 0:
                HandleOnPlayerHealth(sender, player, magnitude, targetType, isSenderAPlayer, isPlayerAPlayer);
                break;
            case var _ when magnitude < 0:
                HandleDamagingCase(sender, player, magnitude,isSenderAPlayer, isPlayerAPlayer);
                break;
        }
    }
    
    protected void HandleDamagingCase(int sender, int player, int magnitude, bool isSenderAPlayer, bool isPlayerAPlayer)
    {
        // Read once and used by every near-death check below.
        var healthPercentage = PlayerHealthService.GetPlayerHealthPercentage(TargetType.Player, player);
        
        // There are three cases. A connected-player target gets the short near-death event and a
        // damage total. A non-player target hit by a connected player gets SendNearDeathEvent,
        // which also names the target, and a damage total. When neither side is a player, only the
        // near-death event is sent, only for non-allied targets, and no total is kept.
        if (isPlayerAPlayer)
        {
            // The set makes the event fire once per drop. At 0.2 it is sent and the player is
            // added. Further hits while below 0.25 send nothing until a heal above the threshold
            // or a kill removes the player.
            if (healthPercentage < DEATH_THRESHOLD && !_playersNearDeath.Contains(player))
            {
                SendGameEvent(StringDecoder.GetString(28955231), new[]
                {
                    StringDecoder.GetString(28955785),
                    StringDecoder.GetString(28955255),
                    (healthPercentage * 100).ToString(),
                    StringDecoder.GetString(28867264),
                    StringDecoder.GetString(28955820),
                    TimeSource.GetTime().ToString(),
                    StringDecoder.GetString(28955838)
                });
                
                _playersNearDeath.Add(player);
            }

            if (!_damageDataDictionary.ContainsKey(sender))
                _damageDataDictionary.Add(sender, new Dictionary<int, float>());

            if (!_damageDataDictionary[sender].ContainsKey(player))
                _damageDataDictionary[sender].Add(player, 0);

            var dmgDict = _damageDataDictionary[sender];
            
            dmgDict[player] = dmgDict[player] + magnitude;
        }
        else
        {
            if (isSenderAPlayer)
            {
                if (healthPercentage < DEATH_THRESHOLD && !_playersNearDeath.Contains(player))
                {
                    SendNearDeathEvent(player, healthPercentage);
                    
                    _playersNearDeath.Add(player);
                }
                if (!_damageDataDictionary.ContainsKey(sender))
                    _damageDataDictionary.Add(sender, new Dictionary<int, float>());

                if (!_damageDataDictionary[sender].ContainsKey(player))
                    _damageDataDictionary[sender].Add(player, 0);

                var dmgDict = _damageDataDictionary[sender];
                dmgDict[player] = dmgDict[player] + magnitude;
            }
            else if (healthPercentage < DEATH_THRESHOLD && !_playersNearDeath.Contains(player))
            {
                if (!TargetRegistry.IsAlly(TargetType.Player, player))
                {
                    SendNearDeathEvent(player, healthPercentage);
                    
                    _playersNearDeath.Add(player);
                }
            }
        }
        // Maps each sender to the last target it damaged.
        _attackingAttackedList[sender] = player;
        // Fires when the damaged id is in _enemyPlayersAttackingBase; the event names only the
        // sender.
        if (_enemyPlayersAttackingBase.Contains(player))
        {
            SendGameEvent(StringDecoder.GetString(28955314), new[]
            {
                StringDecoder.GetString(28955785),
                StringDecoder.GetString(28955350),
                StringDecoder.GetString(28889728),
                PlayerIdFormatter.GetPlayerId(sender),
                StringDecoder.GetString(28889728),
                StringDecoder.GetString(28867264),
                StringDecoder.GetString(28955820),
                TimeSource.GetTime().ToString(),
                StringDecoder.GetString(28955838)
            });
        }
        var key = -1;

        // Looks up whom the damaged player was last attacking. Example: A hit B earlier, so the
        // list maps A to B, and A is in B's proximity set. Now C damages A, so the key is B and
        // the event names C and B.
        if (_attackingAttackedList.TryGetValue(player, out key))
        {
            HashSet<int> hashSet = null;
            
            if (_playersNearEnemies.TryGetValue(key, out hashSet))
            {
                var isNearPlayerAttackingId = hashSet.Contains(player);

                // When B itself hits A back, sender equals key and no event is sent.
                if (isNearPlayerAttackingId && sender != key)
                {
                    SendGameEvent(StringDecoder.GetString(28955371), new[]
                    {
                        StringDecoder.GetString(28955785),
                        StringDecoder.GetString(28955406),
                        StringDecoder.GetString(28889728),
                        PlayerIdFormatter.GetPlayerId(sender),
                        StringDecoder.GetString(28889728),
                        StringDecoder.GetString(28867264),
                        StringDecoder.GetString(28955426),
                        StringDecoder.GetString(28889728),
                        PlayerIdFormatter.GetPlayerId(key),
                        StringDecoder.GetString(28889728),
                        StringDecoder.GetString(28867264),
                        StringDecoder.GetString(28955820),
                        TimeSource.GetTime().ToString(),
                        StringDecoder.GetString(28955838)
                    });
                }
            }
        }
    }

    private void SendNearDeathEvent(int player, float healthPercentage)
    {
        // Unlike the short event in HandleDamagingCase, this payload names the player before the
        // health value.
        SendGameEvent(StringDecoder.GetString(28955278), new[]
        {
            StringDecoder.GetString(28955785),
            StringDecoder.GetString(28955303),
            StringDecoder.GetString(28889728),
            PlayerIdFormatter.GetPlayerId(player),
            StringDecoder.GetString(28889728),
            StringDecoder.GetString(28867264),
            StringDecoder.GetString(28955255),
            (healthPercentage * 100).ToString(),
            StringDecoder.GetString(28867264),
            StringDecoder.GetString(28955820),
            TimeSource.GetTime().ToString(),
            StringDecoder.GetString(28955838)
        });
    }

    private void HandleOnPlayerHealth(int sender, int player, int magnitude, TargetType targetType,
        bool isSenderAPlayer, bool isPlayerAPlayer)
    {
        // A fresh percentage is needed only to leave near-death state. A value of exactly 0.25 is
        // not above the threshold, so the player stays marked.
        if (_playersNearDeath.Contains(player))
        {
            var healthPercentage = PlayerHealthService.GetPlayerHealthPercentage(TargetType.Player, player);
            // player is not near death anymore
            if (healthPercentage > DEATH_THRESHOLD)
            {
                _playersNearDeath.Remove(player);
            }
        }
                
        // Heals where neither side is a connected player, and heals of FusionShield targets, are
        // neither reported nor timed.
        if (isSenderAPlayer || isPlayerAPlayer)
        {
            if (targetType != TargetType.FusionShield)
            {
                // A start event is sent only when no heal is pending for this player. Later heals
                // just reset its timer, which delays the end event sent by TwoTeamsModesEvents.
                if (!_healedAtTimeList.ContainsKey(player))
                {
                    // When both sides are connected players, this branch wins and the event names
                    // the healed player. Otherwise the event names the sender.
                    if (isSenderAPlayer)
                    {
                        SendGameEvent(StringDecoder.GetString(28955461), new[]
                        {
                            StringDecoder.GetString(28955785),
                            StringDecoder.GetString(28955473),
                            magnitude.ToString(),
                            StringDecoder.GetString(28867264),
                            StringDecoder.GetString(28956042),
                            StringDecoder.GetString(28889728),
                            PlayerIdFormatter.GetPlayerId(player),
                            StringDecoder.GetString(28889728),
                            StringDecoder.GetString(28867264),
                            StringDecoder.GetString(28955820),
                            TimeSource.GetTime().ToString(),
                            StringDecoder.GetString(28955838)
                        });
                    }
                    else
                    {
                        SendGameEvent(StringDecoder.GetString(28955497), new[]
                        {
                            StringDecoder.GetString(28955785),
                            StringDecoder.GetString(28955473),
                            magnitude.ToString(),
                            StringDecoder.GetString(28867264),
                            StringDecoder.GetString(28955929),
                            StringDecoder.GetString(28889728),
                            PlayerIdFormatter.GetPlayerId(sender),
                            StringDecoder.GetString(28889728),
                            StringDecoder.GetString(28867264),
                            StringDecoder.GetString(28955820),
                            TimeSource.GetTime().ToString(),
                            StringDecoder.GetString(28955838)
                        });
                    }

                    _healedAtTimeList.Add(player, 0);
                }
                else
                {
                    _healedAtTimeList[player] = 0;
                }
            }
        }
    }

    //<summary>When a player leaves the battle we remove its data from the _attacking and _healed dictionaries<summary>
    void HandleOnBattleLeft(CacheContext data)
    {
        // The leaving id is dropped as a key. A pending heal end event for it is never sent, and
        // its damage totals as sender are not flushed.
        _enemyPlayersAttackingBase.Remove(data.Index);
        _healedAtTimeList.Remove(data.Index);
        _playersNearEnemies.Remove(data.Index);
        _attackingAttackedList.Remove(data.Index);
        _playersNearDeath.Remove(data.Index);
        _damageDataDictionary.Remove(data.Index);
    }

    private void DisableDataCollection()
    {
        // Handlers stay subscribed and the dictionaries keep filling and being cleared; only
        // sending stops.
        _databaseOpened = false;
        
        GameEventsSource.StopListeningToDatabaseNukedEvent(DisableDataCollection);
    }

    private void CollectTankDeathEvent()
    {
        // Registered once for each character entity, so it fires on each such entity's death. The
        // payload carries only the timestamp.
        SendGameEvent(StringDecoder.GetString(28955522), new[]
        {
            StringDecoder.GetString(28955785),
            StringDecoder.GetString(28955820),
            TimeSource.GetTime().ToString(),
            StringDecoder.GetString(28955838)
        });
    }
}
