/*
 * Tracks, for each target type and entity id, the set of parts that can still take heals. It
 * spends heal budgets across those parts. Player join, player leave and fusion-tower events create
 * or empty the sets. RefreshTargets and RemoveHealedTargets keep a set current as parts change.
 * HealTargets and HealTargetsAt fill a dictionary of planned amounts per part. CollectHealEntries
 * turns that dictionary into network entries, while ApplyHealTick and HealTarget apply an amount
 * to one part directly. Listeners are attached once injection has set EventBus and are removed
 * when the framework is destroyed.
 */
using System.Collections.Generic;
using Svelto.DataStructures;

internal sealed class HealingSystem : IInjectionAware, Svelto.Context.IWaitForFrameworkDestruction {
    private IPlayerBodyProvider _playerRigidbodies;
    private ICubeCatalog _cubeCatalog;
    private GameEventBus _eventBus;
    private ActorIndexer _playerLookup;
    private PlayerMachineSet _tickProvider;
    private HealDistributor _healDistributor = new HealDistributor();
    /// <summary>
    /// Outer key is the target type and inner key is the entity id. Methods that index directly
    /// throw KeyNotFoundException when the type or id was never created: OnPlayerLeft,
    /// FillHealBuffer, RemoveHealedTargets, GetTargets's outer lookup and RefreshTargets's inner
    /// lookup.
    /// </summary>
    Dictionary<TargetType, Dictionary<int, HashSet<BuffEntity>>> _targets =
    new Dictionary<TargetType, Dictionary<int, HashSet<BuffEntity>>>();

    void IInjectionAware.OnDependenciesInjected() {
        EventBus.AddPlayerJoinedListener(OnPlayerJoined);
        EventBus.AddPlayerLeftListener(OnPlayerLeft);

        EventBus.AddFusionTowerAddedListener(OnFusionTowerAdded);
    }

    void Svelto.Context.IWaitForFrameworkDestruction.OnFrameworkDestroyed() {
        EventBus.RemovePlayerJoinedListener(OnPlayerJoined);
        EventBus.RemovePlayerLeftListener(OnPlayerLeft);

        EventBus.RemoveFusionTowerAddedListener(OnFusionTowerAdded);
    }

    [Svelto.IoC.Inject]
    internal IPlayerBodyProvider PlayerRigidbodies {
        private get {
            return _playerRigidbodies;
        }
        set { _playerRigidbodies = value; }
    }

    [Svelto.IoC.Inject]
    internal ICubeCatalog CubeCatalog {
        private get {
            return _cubeCatalog;
        }
        set { _cubeCatalog = value; }
    }

    [Svelto.IoC.Inject]
    internal GameEventBus EventBus {
        private get {
            return _eventBus;
        }
        set { _eventBus = value; }
    }

    [Svelto.IoC.Inject]
    internal ActorIndexer PlayerLookup {
        private get {
            return _playerLookup;
        }
        set { _playerLookup = value; }
    }

    [Svelto.IoC.Inject]
    internal PlayerMachineSet TickProvider {
        private get {
            return _tickProvider;
        }
        set { _tickProvider = value; }
    }

    void OnFusionTowerAdded(FusionTowerAddedEvent added) {
        if(added.Type == TargetType.FusionTower) {
            CreateFusionTowerTargets(added.EntityId.Id);
        }
    }

    /// <summary>
    /// Empties the set but keeps its key, so HasTargets then returns false for this id.
    /// </summary>
    void OnPlayerLeft(CacheContext player) {
        int entity = PlayerLookup.GetMachineId(TargetType.Player, player.Index);
        _targets[TargetType.Player][entity].Clear();
    }

    /// <summary>
    /// A repeat join for the same id replaces the old set with an empty one.
    /// </summary>
    void OnPlayerJoined(SlotInfo slot) {
        if(!_targets.ContainsKey(TargetType.Player)) {
            _targets[TargetType.Player] = new Dictionary<int, HashSet<BuffEntity>>();
        }

        int entity = slot.Kind.Id;
        _targets[TargetType.Player][entity] = new HashSet<BuffEntity>();
    }

    private void CreateFusionTowerTargets(int id) {
        if(!_targets.ContainsKey(TargetType.FusionTower)) {
            _targets[TargetType.FusionTower] = new Dictionary<int, HashSet<BuffEntity>>();
        }

        _targets[TargetType.FusionTower][id] = new HashSet<BuffEntity>();
    }

    /// <summary>
    /// Returns null for a null target or when the tick changed nothing. If the owner's rigidbody is
    /// not found, an empty result with a default TargetKind is returned. The recorded contribution
    /// is the part's health after the heal.
    /// </summary>
    public TargetingResult HealTarget(int playerId, BuffEntity target, int healAmount, bool ownerIsPlayer, int sourceTeam) {
        if(target == null) {
            return null;
        }

        if(ApplyHealTick(playerId, target, healAmount, ownerIsPlayer, sourceTeam)) {
            var out_value = new TargetingResult();

            var possibleOwnerRb = PlayerRigidbodies.GetRigidbody(TargetType.Player, playerId);
            if(possibleOwnerRb != null) {
                out_value.Body = possibleOwnerRb;
                out_value.Contributions.Add(target, target.Health);
                out_value.TargetKind = TargetType.Player;
            }
            return out_value;
        }

        return null;
    }

    public bool ApplyHealTick(int playerId, BuffEntity target, int healAmount, bool ownerIsLocal, int sourceTeam) {
        // A destroyed part (Health 0) builds up ReviveProgress and comes back at full health in
        // one step. With CubeMaxHealth 100, heals of 60 and 50 give progress 60, then 110, and the
        // part revives at 100.
        if(target.Health == 0) {
            target.ReviveProgress += healAmount;
            if(target.ReviveProgress >= target.CubeMaxHealth) {
                target.LastHealAmount = target.CubeMaxHealth;
                target.Health = target.CubeMaxHealth;
                target.ReviveProgress = 0;
                return true;
            }
            target.LastHealAmount = 0;
            return false;
        } else {
            // The heal is capped at the missing health. For example, health 70 of 100 healed by 50
            // adds 30. A part already at full health adds 0 and returns false.
            target.LastHealAmount = UnityEngine.Mathf.Min(healAmount, target.CubeMaxHealth - target.Health);
            target.Health += target.LastHealAmount;
            target.ReviveProgress = 0;
            return target.LastHealAmount > 0;
        }
    }

    public TargetingResult CreateHealResult(int playerId, Dictionary<BuffEntity, int> healedDictionary) {

        var out_value = new TargetingResult();
        UnityEngine.Rigidbody rb = PlayerRigidbodies.GetRigidbody(TargetType.Player, playerId);
        if(rb != null) {
            out_value.Body = rb;
            // Stores the caller's dictionary itself, so later changes to it show in the result.
            out_value.Contributions = healedDictionary;
            out_value.TargetKind = TargetType.Player;
        }
        return out_value;
    }

    /// <summary>
    /// The budget counter restarts at zero on each call. healedDictionary carries amounts across
    /// calls, and the per-call limit is healthNum.
    /// </summary>
    internal void HealTargets(int healthNum, TargetType type, int hotToCheckFor, BuffEntity part, int Boost, ref Dictionary<BuffEntity, int> healedDictionary) {
        var alreadyHealed = 0;
        SingleDamageOrHealHelper(part, type, hotToCheckFor, healthNum, true, ref alreadyHealed, ref healedDictionary);
    }

    internal void HealTargetsAt(TargetType type, int hotToCheckFor, int healthNum, ref Dictionary<BuffEntity, int> healedDictionary) {
        var alreadyHealed = 0;
        SingleDamageOrHealHelper(type, hotToCheckFor, healthNum, ref alreadyHealed, ref healedDictionary);
    }

    /// <summary>
    /// Spends the budget in order: the root if damaged, then its direct link children not already
    /// covered by pending heals, then the rest of the tracked set. It stops once the budget is
    /// used.
    /// </summary>
    private void SingleDamageOrHealHelper(BuffEntity root, TargetType type, int hotToCheckFor, int healthNum, bool ownerIsLocal, ref int alreadyHealed, ref Dictionary<BuffEntity, int> healedDictionary) {
        if(root.Health != root.CubeMaxHealth) {
            GetHealHelper(healthNum, root, ref alreadyHealed, ref healedDictionary);
        }

        FasterList<HealLink> links = root.GetLinks().GetChildren();
        for(int index = 0; index < links.Count; index++) {
            if(alreadyHealed < healthNum) {
                var linkedTarget = links[index].GetTarget();
                if(linkedTarget.Health != linkedTarget.CubeMaxHealth && linkedTarget.Health + linkedTarget.PendingHeal < linkedTarget.CubeMaxHealth) {
                    GetHealHelper(healthNum, linkedTarget, ref alreadyHealed, ref healedDictionary);
                }
            } else {
                return;
            }
        }

        HashSet<BuffEntity> logics;
        if(_targets[type].TryGetValue(hotToCheckFor, out logics)) {
            foreach(var currentPlayer in logics) {
                // Skips parts that planned heals already bring to full health, then parts that
                // pending heals already fill.
                if(
                    healedDictionary.ContainsKey(currentPlayer) &&
                    healedDictionary[currentPlayer] + currentPlayer.Health == currentPlayer.CubeMaxHealth)
                    continue;
                if(currentPlayer.Health + currentPlayer.PendingHeal >= currentPlayer.CubeMaxHealth)
                    continue;

                if(alreadyHealed < healthNum) {
                    GetHealHelper(healthNum, currentPlayer, ref alreadyHealed, ref healedDictionary);
                } else {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Same set walk without the root, the links or the pending-heal skip; GetHealHelper still caps
    /// each amount at what remains.
    /// </summary>
    private void SingleDamageOrHealHelper(TargetType type, int hotToCheckFor, int healthNum, ref int alreadyDamaged,ref Dictionary<BuffEntity, int> damageDictionary ) {
        HashSet<BuffEntity> logics;
        if(_targets[type].TryGetValue(hotToCheckFor, out logics)) {
            foreach(var currentPlayer in logics) {
                if(
                    damageDictionary.ContainsKey(currentPlayer) &&
                    damageDictionary[currentPlayer] + currentPlayer.Health == currentPlayer.CubeMaxHealth)
                    continue;
                if(alreadyDamaged < healthNum) {
                    GetHealHelper(healthNum, currentPlayer, ref alreadyDamaged, ref damageDictionary);
                } else {
                    break;
                }
            }
        }
    }

    internal void FillHealBuffer(int playerID, int healthNum, ref List<HealEntry> healMessageList) {
        // Hands the player's tracked set to the distributor; the set must already exist.
        _healDistributor.Distribute(playerID, healthNum, healMessageList, _targets[TargetType.Player][playerID]);
    }

    /// <summary>
    /// Adds one entry per healed part, with the part's network id and the healing player's id.
    /// </summary>
    internal void CollectHealEntries(int playerID, Dictionary<BuffEntity, int> healedDictionary, List<HealEntry> healMessageList) {
        foreach(var item in healedDictionary) {
            HealEntry temp = new HealEntry();
            temp.HealAmount = item.Value;
            temp.PlayerId = item.Key.NetworkId;
            temp.PlayerEntityId = playerID;
            healMessageList.Add(temp);
        }
    }

    /// <summary>
    /// A destroyed part counts its ReviveProgress as current health. The room left is max minus
    /// planned minus pending minus current, floored at 0. The part gets the lesser of the room and
    /// floor(budget left × healRate), and the budget is charged that amount divided by healRate,
    /// rounded up. For example, room 25, budget 40 and rate 0.5 give the part 20 and charge 40. A
    /// rate of 0 gives nothing.
    /// </summary>
    private void GetHealHelper(int healthNum, BuffEntity currentPlayer, ref int alreadyHealed, ref Dictionary<BuffEntity, int> healedDictionary) {
        var currentHealth = currentPlayer.Health == 0 ? currentPlayer.ReviveProgress : currentPlayer.Health;
        var inDictionary = healedDictionary.ContainsKey(currentPlayer) ? healedDictionary[currentPlayer] : 0;
        var healHealthRemainingPossible = currentPlayer.CubeMaxHealth -
                                          inDictionary -
                                          currentPlayer.PendingHeal -
                                          currentHealth;

        if(healHealthRemainingPossible < 0) {
            healHealthRemainingPossible = 0;
        }

        var healAmount = UnityEngine.Mathf.Min(healHealthRemainingPossible, healthNum - alreadyHealed);

        var healConvertedToComponentHealingRate = healAmount;
        var healthConvertedToNetwork = UnityEngine.Mathf.Min(healHealthRemainingPossible, UnityEngine.Mathf.FloorToInt((healthNum - alreadyHealed) * currentPlayer.GetBoosts().healRate));
        if(currentPlayer.GetBoosts().healRate > 0.0f) {
            healConvertedToComponentHealingRate = UnityEngine.Mathf.CeilToInt(healthConvertedToNetwork / currentPlayer.GetBoosts().healRate);
        }

        if(healthConvertedToNetwork > 0) {
            alreadyHealed += healConvertedToComponentHealingRate;
            healedDictionary[currentPlayer] = inDictionary + healthConvertedToNetwork;
        }
    }


    public void RefreshTargets(FasterList<BuffEntity> sortedParts, FasterList<BuffEntity> healthUpdatedLogics, TargetType type, int hotToUpdate) {
        if(_targets.ContainsKey(type)) {
            // The add step runs first, so parts added here can be removed again by the link checks
            // below.
            HashSet<BuffEntity> currentMachine = _targets[type][hotToUpdate];

            if(healthUpdatedLogics != null) {
                for(int index = 0; index < healthUpdatedLogics.Count; index++) {
                    if(!currentMachine.Contains(healthUpdatedLogics[index]) && healthUpdatedLogics[index].HealCapacity > 0) {
                        currentMachine.Add(healthUpdatedLogics[index]);
                    }
                }
            }

            for(int index = 0; index < sortedParts.Count; index++) {
                BuffEntity rootLogic = sortedParts[index];
                FasterList<HealLink> links = rootLogic.GetLinks().GetChildren();

                // A sorted part stays tracked only while one of its direct link children is
                // inactive. A child whose own children are all active is dropped.
                if(HasInactiveLink(rootLogic)) {
                    currentMachine.Add(rootLogic);
                } else {
                    currentMachine.Remove(rootLogic);
                }

                for(int i = 0; i < links.Count; ++i) {
                    if(!HasInactiveLink(links[i].GetTarget())) {
                        currentMachine.Remove(links[i].GetTarget());
                    }
                }
            }
        }
    }

    public void RemoveHealedTargets(FasterList<BuffEntity> createdLogics, FasterList<BuffEntity> destroyedlogics, TargetType type, int hotToUpdate) {
        HashSet<BuffEntity> currentMachine = _targets[type][hotToUpdate];
        int createdLogicsCount, clipCount;
        // Destroyed-list parts leave the set only when at full health.
        for(int i = 0; i < destroyedlogics.Count; i++) {
            var logic = destroyedlogics[i];
            if(logic.Health == logic.CubeMaxHealth) {
                currentMachine.Remove(logic);
            }
        }

        // Created parts leave the set, and their active direct children join it.
        for(clipCount = 0; clipCount < createdLogics.Count; clipCount++) {
            currentMachine.Remove(createdLogics[clipCount]);

            FasterList<HealLink> links = createdLogics[clipCount].GetLinks().GetChildren();
            for(createdLogicsCount = 0; createdLogicsCount < links.Count; createdLogicsCount++) {
                if(!currentMachine.Contains(links[createdLogicsCount].GetTarget()) && links[createdLogicsCount].GetTarget().IsActive()) {
                    currentMachine.Add(links[createdLogicsCount].GetTarget());
                }
            }
        }
    }

    public bool HasTargets(TargetType targetType, int id) {
        HashSet<BuffEntity> value;
        // Returns false rather than throwing when the type or id is missing.
        if(_targets.ContainsKey(targetType) && _targets[targetType].TryGetValue(id, out value)) {
            return value.Count > 0;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Returns null for an unknown id, but the target type must already have been created.
    /// </summary>
    public HashSet<BuffEntity> GetTargets(TargetType hitType, int id) {
        HashSet<BuffEntity> list;
        if(_targets[hitType].TryGetValue(id, out list)) {
            return list;
        }
        return null;
    }

    /// <summary>
    /// Checks direct children only. A part with no children gives false.
    /// </summary>
    private bool HasInactiveLink(BuffEntity target) {
        FasterList<HealLink> list = target.GetLinks().GetChildren();
        for(int i = 0; i < list.Count; ++i) {
            if(!list[i].GetTarget().IsActive())
                return true;
        }
        return false;
    }
}
