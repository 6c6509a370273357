/*
 * Handles the local player's spawn. It registers the player's id as a Player target, tells level
 * state and the inventory event bus, then builds and immediately runs a TeleportPlayerCommand for
 * that id. Every collaborator comes through an [Inject] property with a private getter, so each
 * must be set before Execute.
 */
using Svelto.Command;
using Svelto.IoC;

internal sealed class PlayerSpawnStep : ICommand
{
    public PlayerSpawnStep()
    {
    }

    public void Execute()
    {
        TargetNotifier.RegisterTarget(TargetType.Player, PlayerProvider.GetLocalPlayerId());
        LevelState.PlayerSpawned();
        InventoryService.PlayerSpawned(PlayerProvider.GetLocalPlayerId());
        // The player id is passed as the single build argument.
        TeleportPlayerCommand command = Builder.Build<TeleportPlayerCommand>(new object[] { PlayerProvider.GetLocalPlayerId()} );
        command.Execute();
    }

    [Inject]
    public IObjectBuilder Builder
    {
        private get
        {
            return _builder;
        }
        set
        {
            _builder = value;
        }
    }

    [Inject]
    public BaseStatus PlayerProvider
    {
        private get
        {
            return _playerProvider;
        }
        set
        {
            _playerProvider = value;
        }
    }

    [Inject]
    public ILevelState LevelState
    {
        private get
        {
            return _levelState;
        }
        set
        {
            _levelState = value;
        }
    }

    [Inject]
    public EventBus InventoryService
    {
        private get
        {
            return _inventoryService;
        }
        set
        {
            _inventoryService = value;
        }
    }

    [Inject]
    public IPlayerValidator TargetNotifier
    {
        private get
        {
            return _targetNotifier;
        }
        set
        {
            _targetNotifier = value;
        }
    }

    private IObjectBuilder _builder;
    private BaseStatus _playerProvider;
    private ILevelState _levelState;
    private EventBus _inventoryService;
    private IPlayerValidator _targetNotifier;
}
