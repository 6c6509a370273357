/*
 * Assembles a multiplayer match by filling the dependency container and the entity engines root,
 * branching on GameModeProvider's game mode into Normal/Ranked, ClassicMode and Pit setups, with
 * shared bindings after each switch. The steps build on each other. SetUpContainerForContext and
 * SetupNetworkContainerForContext choose which implementation each interface or base type resolves
 * to, and the tickable, entity-system and class-building steps then Build those types, so a
 * binding must exist before its type is built. One StatusObservable is shared by the pause menu
 * controller and every BattleLeftEventObserver. BuildClassesForContext ends by waiting for
 * IActionCallbacks to close, which starts the patch engine and the simulation.
 */
using Simulation;
using Simulation.Pit;
using UnityEngine;
using Svelto.Factories;
using Svelto.ServiceLayer;

public sealed class MainSimulationMultiplayer : MainSimulation
{
    #region Attributes

    /// <summary>
    /// Holds the PlayerBase resolved in SetUpEntitySystemForContext; in Pit mode this is a
    /// PitPlayerBase because of the binding made for that mode.
    /// </summary>
    PlayerBase _playerBase;
    RoundStateEngine _roundStateEngine;
    TeamBaseAttackAudio _teamBaseAttackAudio;
    /// <summary>
    /// Set only in Normal and Ranked modes; it stays null in ClassicMode and Pit.
    /// </summary>
    PlayerShaderChangeEngine _playerShaderChangeEngine;
    FeedbackEngine _feedbackEngine;
    /// <summary>
    /// Gates the match-result and battle-over bindings, tickables and builds. It is false until
    /// Init sets it, so those branches run only after Init.
    /// </summary>
    private bool _isMultiplayer;
    /// <summary>
    /// The single pause state handed to the mode's pause menu controller and to each
    /// BattleLeftEventObserver, so both react to the same observable.
    /// </summary>
    private StatusObservable _pauseController = new StatusObservable();
    #endregion

    #region Constructors

    public MainSimulationMultiplayer()
    {
    }

    #endregion

    #region Functions
    protected override void Init()
    {
        _isMultiplayer = true;
    }

    public override void SetUpContainerForContext()
    {
        // These two bindings hold for every mode; everything from here to the end of the switch
        // depends on the mode.
        container.Bind<IServiceRequestFactory>().AsSingle<ServiceRequestFactory>();
        container.Bind<IBuffsReceiver>().AsSingle<BuffsReceiver>();

        // Each case binds a full set for its mode; a mode other than these three gets only the
        // shared bindings after the switch.
        switch (GameModeProvider.GetGameModeType())
        {
            case GameModeType.Normal:
            case GameModeType.Ranked:
                // Bound to an instance made here rather than to a type, so the controller is
                // constructed with the shared _pauseController, and Build<IPauseMenuController>
                // later returns this same instance.
                container.Bind<IPauseMenuController>().AsSingle(new NormalIPauseMenuController(_pauseController));
                container.Bind<IBuffListener>().AsSingle<HitMarkerController>();
                container.BindSelf<BulletController>();
                container.BindSelf<GrenadeController>();
                container.BindSelf<OverclockerGraphicalEffects>();
                container.BindSelf<TeamBaseDestructionAudioTrigger>();
                container.BindSelf<LaserController>();
                container.BindSelf<PlayerManager>();
                container.BindSelf<NetworkTypeManager>();
                container.BindSelf<MachineModelLoader>();
                container.BindSelf<ParticleSizeLODController>();
                container.BindSelf<MovementExecutionQueue>();
                // SetupTickablesForContext and BuildClassesForContext build these controllers
                // under the same _isMultiplayer check, so the three places must stay in step.
                if (_isMultiplayer)
                {
                    container.Bind<IGameEventsSource>().AsSingle<BattleLeftController>();
                    container.BindSelf<MatchResultController>();
                    container.BindSelf<BattleOverController>();
                }

                container.BindSelf<ItemDestroyedTracker>();
                container.BindSelf<InputCommandEventObserver>();
                container.BindSelf<BoostPadManager>();
                container.BindSelf<PickupController>();
                container.BindSelf<LocalPlayerMarkingEngine>();
                container.BindSelf<WeaponInputController>();
                container.BindSelf<ConsequenceObservers>();
                container.BindSelf<InputManager>();
                container.BindSelf<PlayerMovementController>();
                container.Bind<IPlayerAttackEvents>().AsSingle<PlayerAttackEvents>();
                container.BindSelf<PlayerBase>();
                container.Bind<IActionCallbacks>().AsSingle<ActionCallbacks>();
                container.BindSelf<IntroCinematicCameraEngine>();
                container.BindSelf<CharacterInputComponent>();
                container.BindSelf<RepairGunLaserSfx>();
                container.BindSelf<PingEventHub>();
                container.BindSelf<BombTearDownController>();
                container.BindSelf<ShaderLODController>();
                container.Bind<IOverclockLevelListener>().AsSingle<OverclockLevelListener>();
                container.Bind<ChatControllerBase>().AsSingle<ChatController>();
                container.BindSelf<IntroCinematicController>();
                container.BindSelf<IntroCinematicRobotEngine>();
                break;
            // ClassicMode swaps in the Classic bullet, laser and hit-marker controllers and binds
            // IOverclockLevelListener to NullOverclockLevelListener. It leaves out the grenades,
            // boost pads, pickups and intro cinematic controller used by Normal mode.
            case GameModeType.ClassicMode:
                container.Bind<IPauseMenuController>().AsSingle(new ClassicIPauseMenuController(_pauseController));
                container.Bind<IBuffListener>().AsSingle<ClassicHitMarkerController>();
                container.BindSelf<ClassicBulletController>();
                container.BindSelf<PlayerObjectCleaner>();
                container.BindSelf<ClassicLaserController>();
                container.BindSelf<InputManager>();
                container.BindSelf<PlayerMovementController>();
                container.Bind<IPlayerAttackEvents>().AsSingle<PlayerAttackEvents>();
                container.BindSelf<PlayerBase>();
                container.Bind<IActionCallbacks>().AsSingle<ActionCallbacks>();
                container.BindSelf<IntroCinematicCameraEngine>();
                container.BindSelf<CharacterInputComponent>();
                container.BindSelf<RepairGunLaserSfx>();
                container.BindSelf<PingEventHub>();
                container.BindSelf<BombTearDownController>();
                container.BindSelf<ShaderLODController>();
                container.Bind<IOverclockLevelListener>().AsSingle<NullOverclockLevelListener>();
                container.Bind<ChatControllerBase>().AsSingle<ChatController>();

                if (_isMultiplayer)
                {
                    container.Bind<IGameEventsSource>().AsSingle<BattleLeftController>();
                    container.BindSelf<MatchResultController>();
                    // ClassicMode ends a battle through BattleResultsController instead of
                    // BattleOverController; SetupTickablesForContext builds and ticks it.
                    container.BindSelf<BattleResultsController>();
                }
                break;

            // Pit binds base types to Pit subclasses, for example PlayerBase to PitPlayerBase, so
            // code that builds PlayerBase gets the Pit variant without checking the mode.
            case GameModeType.Pit:
                container.Bind<IPauseMenuController>().AsSingle(new PitIPauseMenuController(_pauseController));
                container.BindSelf<PitLeaderGraphicalEffect>();
                container.BindSelf<PitPlayerBoundsController>();
                container.BindSelf<PitBulletController>();
                container.Bind<IPlayerAttackEvents>().AsSingle<PitPlayerAttackEvents>();
                container.Bind<PlayerBase>().AsSingle<PitPlayerBase>();
                container.Bind<IBuffListener>().AsSingle<PitHitMarkerController>();
                container.Bind<IActionCallbacks>().AsSingle<PitActionCallbacks>();
                container.Bind<IOverclockLevelListener>().AsSingle<NullOverclockLevelListener>();
                container.Bind<ChatControllerBase>().AsSingle<PitChatController>();
                if (_isMultiplayer)
                {
                    container.Bind<IGameEventsSource>().AsSingle<PitBattleLeftController>();
                    container.BindSelf<PitMatchResultController>();
                    container.BindSelf<PitBattleOverController>();
                }
                break;
        }

        // Shared by all modes; several of these are built or ticked later in
        // SetupTickablesForContext and BuildClassesForContext.
        container.BindSelf<ItemDestroyedSimulation>();
        container.BindSelf<CombatZoneController>();
        container.BindSelf<RoundStateController>();
        container.BindSelf<RoundTimerController>();
        container.BindSelf<RadiationTransmitterController>();
        container.BindSelf<RadiationGenerationController>();
        container.BindSelf<SpawnAreaDestructionController>();
        container.BindSelf<CollisionTracker>();
        container.BindSelf<WorldBoundsSimulation>();
        container.BindSelf<MatchStatsReporter>();
        container.BindSelf<PlayerStateEventHandler>();
        container.BindSelf<PlayerJoinedEventHandler>();
        container.BindSelf<PlayerLeftEventHandler>();

        container.Bind<InjectableBehaviour>().AsSingle<NetworkPlayerLabelUpdater>();
        // Bound to one instance created here rather than leaving construction to the container.
        container.Bind<PatchStateSerializer>().AsSingle<PatchStateSerializer>(new PatchStateSerializer());
    }

    /// <summary>
    /// Network-facing services; the match's session connects, and other players' shots are replayed
    /// as it tells of them. Callers that build RangeController get the Dojo subtype when
    /// PlatformChecks reports dojo mode for the current game mode.
    /// </summary>
    public override void SetupNetworkContainerForContext()
    {
        // The success and error callbacks only log, so a failed connection is reported to the
        // console and nothing in this method reacts to it.
        container.Build<ApiSession>().Login(result => Utility.Console.Log("Connected to the game server " + TextFormatter.ServerAddress), error => Utility.Console.LogError("Game server: " + error.Message));
        container.Build<WeaponFireEventHandler>();
        container.Bind<NetworkEventSink>().AsSingle<SimulationNetworkController>();
        container.Bind<IServerTimeClient>().AsSingle<ServerTimeClient>();
        container.BindSelf<ClientStatsCacher>();

        if(PlatformChecks.IsDojoMode(GameModeProvider.GetGameModeType()))
        {
            container.Bind<RangeController>().AsSingle<DojoRangeController>();
        }
        else
        {
            container.BindSelf<RangeController>();
        }
    }

    public override void SetupTickablesForContext()
    {
        // These five tickables are added in every mode, before the mode-specific ones below.
        _tickEngine.Add(container.Build<CameraBinding>());
        _tickEngine.Add(container.Build<CombatZoneController>());
        _tickEngine.Add(container.Build<ItemDestroyedSimulation>());
        _tickEngine.Add(container.Build<RoundStateController>());
        _tickEngine.Add(container.Build<SpawnAreaDestructionController>());
        switch (GameModeProvider.GetGameModeType())
        {
            case GameModeType.Normal:
            case GameModeType.Ranked:
                if (_isMultiplayer)
                {
                    // The controller receives a BattleLeftEventObserver over the shared
                    // _pauseController before it is registered for ticking.
                    BattleOverController tmpBattleOverController = container.Build<BattleOverController>();
                    tmpBattleOverController.SetBattleLeftObserver(new BattleLeftEventObserver(_pauseController));
                    _tickEngine.Add(tmpBattleOverController);
                }
                _tickEngine.Add(container.Build<MovementExecutionQueue>());
                _tickEngine.Add(container.Build<BoostPadManager>());
                _tickEngine.Add(container.Build<PickupController>());
                break;
            // ClassicMode and Pit tick only their result controllers here, and only when
            // _isMultiplayer is set.
            case GameModeType.ClassicMode:
                if (_isMultiplayer)
                {
                    BattleResultsController tmpBattleResultsController = container.Build<BattleResultsController>();
                    tmpBattleResultsController.SetBattleLeftObserver(new BattleLeftEventObserver(_pauseController));
                    _tickEngine.Add(tmpBattleResultsController);
                }
                break;

            case GameModeType.Pit:
                if (_isMultiplayer)
                {
                    PitBattleOverController tmpPitBattleOverController = container.Build<PitBattleOverController>();
                    tmpPitBattleOverController.SetBattleLeftObserver(new BattleLeftEventObserver(_pauseController));
                    _tickEngine.Add(tmpPitBattleOverController);
                }
                break;
        }
    }

    public override void SetUpEntitySystemForContext()
    {
        // The Robot engine and the PlayerBase component are registered in every mode before the
        // switch; PlayerBase resolves to PitPlayerBase in Pit.
        Robot robot = new Robot();
        enginesRoot.AddEngine(container.Inject(robot));
        _playerBase = container.Build<PlayerBase>();
        enginesRoot.AddComponent(_playerBase);

        // Both the pause menu and the player base receive input-system notifications; the as cast
        // yields null if the bound pause controller is not a DialogueScreenBase.
        _inputSystemMonoBehaviourObserver.AddObservers(new DialogueScreenBase[]
            {
                container.Build<IPauseMenuController>() as DialogueScreenBase,
                _playerBase
            });

        switch (GameModeProvider.GetGameModeType())
        {
            case GameModeType.Normal:
            case GameModeType.Ranked:

                // Each engine follows one pattern: Inject fills the dependencies of a fresh
                // instance, AddEngine registers it with enginesRoot, and engines needing per-frame
                // work also go into _tickEngine. AnimationEngine and BulletImpactEffectEngine are
                // registered but not ticked.
                AnimationEngine animationEngine = container.Inject(new AnimationEngine());
                enginesRoot.AddEngine(animationEngine);
                BulletEngine bulletEngine = container.Inject(new BulletEngine());
                enginesRoot.AddEngine(bulletEngine);
                _tickEngine.Add(bulletEngine);

                GrenadeEngine grenadeEngine = container.Inject(new GrenadeEngine());
                enginesRoot.AddEngine(grenadeEngine);
                _tickEngine.Add(grenadeEngine);

                BulletImpactEffectEngine bulletImpactEffectEngine = container.Inject(new BulletImpactEffectEngine());
                enginesRoot.AddEngine(bulletImpactEffectEngine);

                GrenadeImpactEffectEngine grenadeImpactEffectEngine = container.Inject(new GrenadeImpactEffectEngine());
                enginesRoot.AddEngine(grenadeImpactEffectEngine);
                _tickEngine.Add(grenadeImpactEffectEngine);

                HealthEngine healthEngine = container.Inject(new HealthEngine());
                enginesRoot.AddEngine(healthEngine);
                _tickEngine.Add(healthEngine);
                _contextNotifier.AddFrameworkInitializationListener(healthEngine);

                ItemDestroyedEngine itemDestroyedEngine = container.Inject(new ItemDestroyedEngine());
                enginesRoot.AddEngine(itemDestroyedEngine);
                _tickEngine.Add(itemDestroyedEngine);

                LaserEngine laserNodeEngine = container.Inject(new LaserEngine());
                enginesRoot.AddEngine(laserNodeEngine);
                _tickEngine.Add(laserNodeEngine);

                // Resolved with Build through the Normal-mode bindings and added as a component
                // rather than as an engine.
                LocalPlayerMarkingEngine localPlayerMarkingEngine = container.Build<LocalPlayerMarkingEngine>();
                enginesRoot.AddComponent(localPlayerMarkingEngine);
                _tickEngine.Add(localPlayerMarkingEngine);

                IntroCinematicRobotEngine tmpIntroCinematicRobotEngine = container.Build<IntroCinematicRobotEngine>();
                enginesRoot.AddEngine(tmpIntroCinematicRobotEngine);
                _tickEngine.Add(tmpIntroCinematicRobotEngine);

                enginesRoot.AddEngine(container.Inject(new NetworkTransformEngine()));

                // Kept in a field and subscribed to both initialization and destruction
                // notifications, unlike the other engines in this case.
                _playerShaderChangeEngine = container.Inject(new PlayerShaderChangeEngine());
                enginesRoot.AddEngine(_playerShaderChangeEngine);
                _tickEngine.Add(_playerShaderChangeEngine);
                _contextNotifier.AddFrameworkInitializationListener(_playerShaderChangeEngine);
                _contextNotifier.AddFrameworkDestructionListener(_playerShaderChangeEngine);

                container.Inject<InputCommandEngine>(new InputCommandEngine());

                IntroCinematicCameraEngine tmpIntroCinematicCameraEngine = container.Build<IntroCinematicCameraEngine>();
                enginesRoot.AddComponent(tmpIntroCinematicCameraEngine);

                ITargetTracker tmpTargetTracker = container.Build<ITargetTracker>();
                enginesRoot.AddComponent(tmpTargetTracker);

                break;
            // Registers the same combat engines as Normal, without LocalPlayerMarkingEngine,
            // IntroCinematicRobotEngine, NetworkTransformEngine, PlayerShaderChangeEngine or the
            // InputCommandEngine injection.
            case GameModeType.ClassicMode:

                AnimationEngine tmpAnimationEngine = container.Inject(new AnimationEngine());
                enginesRoot.AddEngine(tmpAnimationEngine);
                BulletEngine tmpBulletEngine = container.Inject(new BulletEngine());
                enginesRoot.AddEngine(tmpBulletEngine);

                _tickEngine.Add(tmpBulletEngine);

                GrenadeEngine tmpGrenadeEngine = container.Inject(new GrenadeEngine());
                enginesRoot.AddEngine(tmpGrenadeEngine);
                _tickEngine.Add(tmpGrenadeEngine);

                BulletImpactEffectEngine tmpBulletImpactEffectEngine = container.Inject(new BulletImpactEffectEngine());
                enginesRoot.AddEngine(tmpBulletImpactEffectEngine);

                GrenadeImpactEffectEngine tmpGrenadeImpactEffectEngine = container.Inject(new GrenadeImpactEffectEngine());
                enginesRoot.AddEngine(tmpGrenadeImpactEffectEngine);
                _tickEngine.Add(tmpGrenadeImpactEffectEngine);

                HealthEngine tmpHealthEngine = container.Inject(new HealthEngine());
                enginesRoot.AddEngine(tmpHealthEngine);
                _tickEngine.Add(tmpHealthEngine);
                _contextNotifier.AddFrameworkInitializationListener(tmpHealthEngine);

                ItemDestroyedEngine tmpItemDestroyedEngine = container.Inject(new ItemDestroyedEngine());
                enginesRoot.AddEngine(tmpItemDestroyedEngine);
                _tickEngine.Add(tmpItemDestroyedEngine);

                LaserEngine tmpLaserNodeEngine = container.Inject(new LaserEngine());
                enginesRoot.AddEngine(tmpLaserNodeEngine);
                _tickEngine.Add(tmpLaserNodeEngine);

                IntroCinematicCameraEngine tmpIntroCinematicsCameraEngine = container.Build<IntroCinematicCameraEngine>();
                enginesRoot.AddComponent(tmpIntroCinematicsCameraEngine);

                ITargetTracker tmpTargetTracker1 = container.Build<ITargetTracker>();
                enginesRoot.AddComponent(tmpTargetTracker1);

                break;

            // Pit adds no mode engines; it relies on the Robot engine, PlayerBase and the shared
            // components below.
            case GameModeType.Pit:
                break;
        }

        // The rewind engine gets the game object factory through Initiate before it is registered
        // with enginesRoot.
        ClientRewindEngine tmpNetworkReconciliationEngine = container.Build<ClientRewindEngine>();
        tmpNetworkReconciliationEngine.Initiate(_gameObjectFactory);
        enginesRoot.AddEngine(tmpNetworkReconciliationEngine);

        IBattleStatsModeSwitch tmpBattleStatsModeSwitch = container.Build<IBattleStatsModeSwitch>();
        enginesRoot.AddComponent(tmpBattleStatsModeSwitch);

        IInputCharacterSource tmpInputCharacterSource = container.Build<IInputCharacterSource>();
        enginesRoot.AddComponent(tmpInputCharacterSource);

        IInputModeComponent tmpInputModeComponent = container.Build<IInputModeComponent>();
        enginesRoot.AddComponent(tmpInputModeComponent);

        enginesRoot.AddComponent(container.Build<FirstInputDetector>());
        enginesRoot.AddComponent(container.Build<MachineTracker>());

        IBaseStateEvents tmpBaseStateEvents = container.Build<IBaseStateEvents>();
        enginesRoot.AddComponent(tmpBaseStateEvents);

        // These three are added to neither enginesRoot nor the tick engine; they are reached only
        // through the framework initialization and destruction listeners registered here.
        _roundStateEngine = container.Inject<RoundStateEngine>(new RoundStateEngine());
        _contextNotifier.AddFrameworkInitializationListener(_roundStateEngine);
        _contextNotifier.AddFrameworkDestructionListener(_roundStateEngine);

        _teamBaseAttackAudio = container.Inject<TeamBaseAttackAudio>(new TeamBaseAttackAudio());
        _contextNotifier.AddFrameworkInitializationListener(_teamBaseAttackAudio);
        _contextNotifier.AddFrameworkDestructionListener(_teamBaseAttackAudio);

        _feedbackEngine = container.Inject<FeedbackEngine>(new FeedbackEngine());
        _contextNotifier.AddFrameworkInitializationListener(_feedbackEngine);
        _contextNotifier.AddFrameworkDestructionListener(_feedbackEngine);
    }

    public override void BuildGameObjects()
    {
        // Pit builds none of these objects. Other modes build two when PlatformChecks reports
        // offline dojo and three otherwise, always before base.BuildGameObjects runs.
        if (GameModeProvider.GetGameModeType() != GameModeType.Pit)
        {
            if(PlatformChecks.IsOfflineDojo(GameModeProvider.GetGameModeType()))
            {
                _gameObjectFactory.Build(StringDecoder.GetString(28964745));
                _gameObjectFactory.Build(StringDecoder.GetString(28964771));
            }
            else
            {
                _gameObjectFactory.Build(StringDecoder.GetString(28964804));
                _gameObjectFactory.Build(StringDecoder.GetString(28964822));
                _gameObjectFactory.Build(StringDecoder.GetString(28964846));
            }
        }

        base.BuildGameObjects();
    }

    public override void BuildClassesForContext()
    {
        // Building here creates the controllers bound for the current mode in
        // SetUpContainerForContext; the Pit case builds no input or movement controllers.
        switch (GameModeProvider.GetGameModeType())
        {
            case GameModeType.Normal:
            case GameModeType.Ranked:
                container.Build<TeamBaseDestructionAudioTrigger>();
                container.Build<NetworkTypeManager>();
                container.Build<MachineModelLoader>();
                container.Build<MovementExecutionQueue>();
                container.Build<PlayerMovementController>();
                container.Build<InputManager>();
                container.Build<IntroCinematicController>();
                container.Build<WeaponInputController>();
                if (_isMultiplayer)
                {
                    container.Build<MatchResultController>();
                }
                break;
            case GameModeType.ClassicMode:
                container.Build<InputManager>();
                container.Build<PlayerMovementController>();
                container.Build<PlayerObjectCleaner>();
                container.Build<ClassicLaserController>();
                container.Build<ClassicBulletController>();
                if (_isMultiplayer)
                {
                    container.Build<MatchResultController>();
                }
                break;

            case GameModeType.Pit:
                container.Build<PitLeaderGraphicalEffect>();
                container.Build<PitBulletController>();

                if (_isMultiplayer)
                {
                    container.Build<PitMatchResultController>();
                }
                break;
        }

        // Resolves through the binding chosen in SetupNetworkContainerForContext.
        container.Build<RangeController>();
        container.Build<RadiationTransmitterController>();
        container.Build<CollisionTracker>();
        container.Build<WorldBoundsSimulation>();
        container.Build<MatchStatsReporter>();
        container.Build<PlayerStateEventHandler>();
        container.Build<PlayerJoinedEventHandler>();
        container.Build<PlayerLeftEventHandler>();
        // Subscribes ControllBuildFinished to the close of the mode's IActionCallbacks; the
        // simulation starter does not run until that close fires.
        container.Build<IActionCallbacks>().SubscribeOnClose(new System.Action(ControllBuildFinished));
    }

    /// <summary>
    /// Hands this simulation, the container and a built IMonoBehaviourFactory to
    /// PatchEngineSetupAndSimulationStarter, then starts it.
    /// </summary>
    private void ControllBuildFinished()
    {
        new PatchEngineSetupAndSimulationStarter(this, container, container.Build<IMonoBehaviourFactory>()).Start();
    }

    #endregion
}
