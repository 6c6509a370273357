/// <summary>
/// Sets a player's name label once the player object is known to the scene registry. The label is
/// written a single time, not kept up to date.
/// </summary>
internal class PlayerLabelUpdater : InjectableBehaviour {
    private PlayerSceneRegistry _playerRegistry;
    private IBattleServices _nameProvider;
    private ActorIndexer _playerLookup;
    public PlayerLabelUpdater() {
    }

    [Svelto.IoC.Inject]
    internal PlayerSceneRegistry PlayerRegistry {
        private get {
            return _playerRegistry;
        }
        set {
            _playerRegistry = value;
        }
    }
    [Svelto.IoC.Inject]
    internal IBattleServices NameProvider {
        private get {
            return _nameProvider;
        }
        set {
            _nameProvider = value;
        }
    }
    [Svelto.IoC.Inject]
    internal ActorIndexer PlayerLookup {
        private get {
            return _playerLookup;
        }
        set {
            _playerLookup = value;
        }
    }

    /// <summary>
    /// Must be run as a coroutine. It waits one frame per loop until the object is registered and
    /// never ends if that does not happen. The name is then found through player id, then slot
    /// index, then name lookup and formatting.
    /// </summary>
    public System.Collections.IEnumerator UpdateLabel(UnityEngine.GameObject playerObject, UILabel label) {
        while(!PlayerRegistry.HasTarget(TargetType.Player, playerObject)) {
            yield return null;
        }

        int playerId = PlayerRegistry.TargetId(TargetType.Player, playerObject);
        int slotIndex = PlayerLookup.GetMachineId(TargetType.Player, playerId);
        string displayName = NameProvider.GetPlayerName(slotIndex);
        string formattedName = TextFormatter.FormatName(displayName);
        label.text = formattedName;
    }
}
