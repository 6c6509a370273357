using Svelto.Context;
using Svelto.ES.Legacy;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

/// <summary>
/// Base of the battle's composition roots. When its context is created it makes the container,
/// the ticker and the engines root, binds what every battle shares and sets up the robot's input,
/// then runs the stages of the root in order: Init, SetUpContainerForContext,
/// SetupNetworkContainerForContext, SetupTickablesForContext, SetUpEntitySystemForContext,
/// BuildGameObjects and BuildClassesForContext. Objects the container creates are told when the
/// context is ready and torn down, and are ticked if they are tickable.
/// </summary>
public abstract class MainSimulation : ICompositionRoot
{
    private const string TeleportEffectPrefab = "MachineTeleport";

    protected readonly IContextNotifer _contextNotifier = new ContextNotifier();
    protected readonly ITicker _tickEngine = new UnityTicker();
    protected readonly EnginesRoot enginesRoot = new EnginesRoot();
    protected readonly InputSystemMonoBehaviourObserver _inputSystemMonoBehaviourObserver = new InputSystemMonoBehaviourObserver();
    protected readonly IGameObjectFactory _gameObjectFactory = new GameObjectFactory();
    protected IContainer container;
    private UnityContext _contextHolder;

    public void OnContextCreated(UnityContext contextHolder)
    {
        container = new ContextContainer(_contextNotifier, _tickEngine);
        _contextHolder = contextHolder;
        SetUpSharedContainer();
        SetUpRobotInput();

        Init();
        RunStage("SetUpContainerForContext", SetUpContainerForContext);
        RunStage("SetupNetworkContainerForContext", SetupNetworkContainerForContext);
        RunStage("SetupTickablesForContext", SetupTickablesForContext);
        RunStage("SetUpEntitySystemForContext", SetUpEntitySystemForContext);
        RunStage("BuildGameObjects", BuildGameObjects);
        RunStage("BuildClassesForContext", BuildClassesForContext);

        // The local player's robot is loaded in every mode and waits there for the round to start.
        container.Build<LocalPlayerSpawner>();
    }

    public void OnContextInitialized()
    {
        _contextNotifier.NotifyFrameworkInitialized();
    }

    /// <summary>
    /// The battle's listeners stop, then the match's session ends with it.
    /// </summary>
    public void OnContextDestroyed()
    {
        _contextNotifier.NotifyFrameworkDeinitialized();
        container.Build<ApiSession>().Disconnect();
    }

    protected abstract void Init();

    public abstract void SetUpContainerForContext();

    public abstract void SetupNetworkContainerForContext();

    public abstract void SetupTickablesForContext();

    public abstract void SetUpEntitySystemForContext();

    /// <summary>
    /// Builds the objects every battle holds, the robot's teleport effect, and injects them.
    /// </summary>
    public virtual void BuildGameObjects()
    {
        GameObject teleportEffect = _gameObjectFactory.Build(TeleportEffectPrefab);
        foreach (MonoBehaviour behaviour in teleportEffect.GetComponentsInChildren<MonoBehaviour>(true))
        {
            container.Inject(behaviour);
        }
        // The scene's objects under the context are injected, and its screens registered.
        foreach (MonoBehaviour behaviour in _contextHolder.GetComponentsInChildren<MonoBehaviour>(true))
        {
            if (behaviour != _contextHolder)
            {
                container.Inject(behaviour);
            }
        }
        container.Build<GuiScreenManager>().RegisterScreens(_contextHolder.GetComponentsInChildren<PanelScreen>(true));
    }

    public abstract void BuildClassesForContext();

    /// <summary>
    /// Lets a round's starter add the components it sets up.
    /// </summary>
    internal void AddComponent(IComponent component)
    {
        enginesRoot.AddComponent(component);
    }

    private void RunStage(string name, System.Action stage)
    {
        Utility.Console.Log(GetType().Name + ": " + name);
        stage();
    }

    /// <summary>
    /// What every battle shares: the robot's services, the match's registries and events, its
    /// weapons, damage and healing, and the implementations of the interfaces the roots build
    /// without binding them.
    /// </summary>
    private void SetUpSharedContainer()
    {
        var catalog = new CubeCatalog();
        container.Bind<ICubeCatalog>().AsSingle(catalog);
        container.Bind<ICubeDamageTable>().AsSingle(catalog);
        container.Bind<IEntitySystemContext>().AsSingle(new EntitySystemContext(enginesRoot));
        container.Bind<IObjectBuilder>().AsSingle(new ObjectBuilder(container));
        // The match's session with the game server the lobby named; an online battle connects it.
        container.Bind<ApiSession>().AsSingle(new GamePhotonPeer(TextFormatter.ServerAddress));
        var players = new PlayerSceneRegistry();
        container.Bind<PlayerSceneRegistry>().AsSingle(players);
        container.Bind<IPlayerBodyProvider>().AsSingle(players);
        var status = new BaseStatus();
        container.Bind<BaseStatus>().AsSingle(status);
        container.Bind<IPlayerValidator>().AsSingle(status);
        var battlePlayers = new BattleServices();
        container.Bind<BattleServices>().AsSingle(battlePlayers);
        container.Bind<IBattleServices>().AsSingle(battlePlayers);
        container.Bind<ILevelState>().AsSingle<LevelState>();
        container.Bind<IMachineTeleportAudio>().AsSingle<MachineTeleportAudioFabric>();
        container.Bind<IInputCharacterSource>().AsSingle<CharacterInputComponent>();
        container.Bind<IInputModeComponent>().AsSingle<MapModeComponent>();
        container.Bind<ITargetTracker>().AsSingle<TargetTracker>();
        container.Bind<IBattleStatsModeSwitch>().AsSingle<BattleStatsModeSwitch>();
        container.Bind<IBaseStateEvents>().AsSingle<BaseStateEvents>();
        container.Bind<IAttackStateEvents>().AsSingle<AttackStateEvents>();
        container.Bind<IMonoBehaviourFactory>().AsSingle<MonoBehaviourFactory>();
        container.BindSelf<MachineSpawner>();
        container.BindSelf<ObjectPool>();
        container.BindSelf<TargetEntryCache>();
        container.BindSelf<ActorIndexer>();
        container.BindSelf<ActorRegistry>();
        container.BindSelf<MachineEvents>();
        container.BindSelf<MachineTeleporter>();
        container.BindSelf<LegView>();
        container.BindSelf<EventBus>();
        container.Bind<ICharacterEventsSource>().AsSingle(container.Build<EventBus>());
        container.BindSelf<InputButtonState>();
        container.BindSelf<PlayerActionState>();
        container.BindSelf<PlayerInputGate>();
        container.BindSelf<MachineModelLoader>();
        container.BindSelf<MachineTracker>();
        container.BindSelf<FirstInputDetector>();
        container.BindSelf<CountdownTicker>();
        container.BindSelf<LocalPlayerSpawner>();
        container.BindSelf<GameEventBus>();
        container.BindSelf<HealingSystem>();
        container.BindSelf<WeaponFireController>();
        container.BindSelf<LoadoutCatalog>();
        var damage = new DamageService();
        container.Bind<DamageService>().AsSingle(damage);
        container.Bind<IDamageService>().AsSingle(damage);
        container.Bind<IDependencySource>().AsSingle(damage);
        container.Bind<IPlayerHealthService>().AsSingle(damage);
        container.Bind<IScoreService>().AsSingle<ScoreService>();
        container.Bind<IUpgradeService>().AsSingle<UpgradeService>();
        container.Bind<IGameObjectFactory>().AsSingle(_gameObjectFactory);
        container.Bind<IContainer>().AsSingle(container);
        container.Bind<ICursorMode>().AsSingle<CursorModeService>();
        container.BindSelf<GameStateFlags>();
        container.BindSelf<PlayerStateService>();
        container.BindSelf<GuiScreenManager>();
        container.Bind<TopBarScreen>().AsSingle<TopBarScreen>(null);
        container.Bind<ICubeMechLegs>().AsSingle<CubeMechLegs>();
        container.BindSelf<LightController>();
        container.BindSelf<MachineSpawnEffect>();
        var minimap = new MinimapService();
        container.Bind<IMinimapService>().AsSingle(minimap);
        container.Bind<IMinimapBoundsService>().AsSingle(minimap);
        container.BindSelf<ChatWidgetBridge>();
        container.BindSelf<ChatChannelService>();
        container.BindSelf<ChatChannelList>();
        container.BindSelf<BlockList>();
        container.BindSelf<WhisperService>();
        container.BindSelf<ChatPolicy>();
        container.BindSelf<LobbyEventSource>();
        container.BindSelf<ChatDataSource>();
        container.BindSelf<MessageLog>();
        container.BindSelf<ChatLogService>();
        container.BindSelf<PlayerRank>();
        container.Bind<IPlayerLevel>().AsSingle(container.Build<PlayerRank>());
        container.Bind<ILeagueChangeNotifier>().AsSingle(container.Build<PlayerRank>());
        container.Bind<IDispatchWorldSwitching>().AsSingle<WorldSwitchDispatcher>();
    }

    /// <summary>
    /// The player's keys and axes reach the character input source each frame, and through it the
    /// machine tracker, which drives the local robot.
    /// </summary>
    private void SetUpRobotInput()
    {
        var input = new CharacterInputEngine();
        enginesRoot.AddEngine(input);
        _tickEngine.Add(input);
        enginesRoot.AddComponent(container.Build<IInputCharacterSource>());
        enginesRoot.AddComponent(container.Build<MachineTracker>());
    }
}
