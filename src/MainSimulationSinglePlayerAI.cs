/*
 * Configures a single-player simulation through the same MainSimulation steps as the multiplayer
 * setup, with no game-mode switch. AI or mock implementations are bound for the pause menu, buffs,
 * requests, network sink and server time. SetUpEntitySystemForContext registers the combat engines
 * and adds NeverForRealAI as a component. BuildGameObjects builds three named objects and two HUD
 * presenters before the base step. Once AIActionCallbacks closes, ControllBuildFinished starts
 * AISimulationStarter.
 */
using Svelto.ServiceLayer;
using Simulation;

public sealed class MainSimulationSinglePlayerAI : MainSimulation
{
	#region Attributes

	#endregion

	#region Constructors

	public MainSimulationSinglePlayerAI()
	{
	}

    #endregion

    #region Functions
    protected override void Init()
    {
	}

	public override void SetUpContainerForContext()
	{
		container.BindSelf<NeverForRealAI>();
		container.BindSelf<MachineRemover>();
		// IPauseMenuController and IActionCallbacks are built later, in
		// SetUpEntitySystemForContext and BuildClassesForContext, and resolve to these AI types.
		container.Bind<IPauseMenuController>().AsSingle<AIPauseMenuController>();
		container.Bind<IBuffListener>().AsSingle<AIHitMarkerController>();
		container.Bind<IBuffsReceiver>().AsSingle<AIBuffsReceiver>();
		container.Bind<IServiceRequestFactory>().AsSingle<AIServiceRequestFactory>();
		container.Bind<IPlayerAttackEvents>().AsSingle<AIPlayerAttackEvents>();
		container.Bind<InjectableBehaviour>().AsSingle<PlayerLabelUpdater>();
		container.Bind<IActionCallbacks>().AsSingle<AIActionCallbacks>();
		container.Bind<QuitHandler>().AsSingle<AIQuitHandler>();
		container.BindSelf<OverclockerGraphicalEffects>();
		container.Bind<IOverclockLevelListener>().AsSingle<OverclockLevelListener>();
		container.BindSelf<AIPlayerMovementController>();
		container.BindSelf<AIInputManager>();
		container.BindSelf<AIWeaponInputController>();
		container.BindSelf<PlayerObjectCleaner>();
		container.BindSelf<GrenadeController>();
		container.BindSelf<BulletController>();
		container.BindSelf<AIItemDestroyedTracker>();
		container.BindSelf<AIMatchResultController>();
		container.BindSelf<IntroCinematicCameraEngine>();
		container.BindSelf<CharacterInputComponent>();
		container.BindSelf<RepairGunLaserSfx>();
		container.BindSelf<PingEventHub>();
		container.BindSelf<BombTearDownController>();
		container.BindSelf<ShaderLODController>();
		container.Bind<IRequestProvider>().AsSingle<AIRequestProvider>();
		container.Bind<IRepairController>().AsSingle<RepairController>();
		container.Bind<IActionHandlerRegistry>().AsSingle<ActionHandlerRegistry>();
		container.Bind<ChatControllerBase>().AsSingle<AIChatController>();
	}

	public override void SetupNetworkContainerForContext()
	{
		// Binds the network sink, event sender, spawn point provider and server time client to AI
		// and mock implementations, so no game server session is opened in this step.
		container.Bind<NetworkEventSink>().AsSingle<AISimulationNetworkController>();
		container.Bind<INetworkEventSender>().AsSingle<AIClientStatsSender>();
		container.Bind<ISpawningPointProvider>().AsSingle<AIClientGameLogicController>();
		container.Bind<IServerTimeClient>().AsSingle<MockServerTimeClient>();
	}

	/// <summary>
	/// Empty: nothing is added here, though SetUpEntitySystemForContext still adds its engines to
	/// _tickEngine.
	/// </summary>
	public override void SetupTickablesForContext()
	{
	}

	public override void SetUpEntitySystemForContext()
	{
		// Only the pause menu observes the input system here; no PlayerBase is built in this
		// context.
		_inputSystemMonoBehaviourObserver.AddObservers(new DialogueScreenBase[] { container.Build<IPauseMenuController>() as DialogueScreenBase });

		// Follows the same inject, register and tick pattern as the multiplayer ClassicMode set;
		// AnimationEngine and BulletImpactEffectEngine are registered but not ticked.
		AnimationEngine animationEngine = container.Inject(new AnimationEngine());
		enginesRoot.AddEngine(animationEngine);

		BulletEngine bulletEngine = container.Inject(new BulletEngine());
		enginesRoot.AddEngine(bulletEngine);
		_tickEngine.Add(bulletEngine);

		GrenadeEngine grenadeNodeEngine = container.Inject(new GrenadeEngine());
		enginesRoot.AddEngine(grenadeNodeEngine);
		_tickEngine.Add(grenadeNodeEngine);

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

		IInputModeComponent tmpInputModeComponent = container.Build<IInputModeComponent>();
		enginesRoot.AddComponent(tmpInputModeComponent);

		IntroCinematicCameraEngine tmpIntroCinematicCameraEngine = container.Build<IntroCinematicCameraEngine>();
		enginesRoot.AddComponent(tmpIntroCinematicCameraEngine);

		ITargetTracker tmpTargetTracker = container.Build<ITargetTracker>();
		enginesRoot.AddComponent(tmpTargetTracker);

		// NeverForRealAI, bound with BindSelf in SetUpContainerForContext, is added as a component
		// last.
		NeverForRealAI tmpNeverForRealAI = container.Build<NeverForRealAI>();
		enginesRoot.AddComponent(tmpNeverForRealAI);
	}

	public override void BuildGameObjects()
	{
		// Builds three objects by decoded name, then the two HUD presenters, all before
		// base.BuildGameObjects.
		_gameObjectFactory.Build(StringDecoder.GetString(28964858));
		_gameObjectFactory.Build(StringDecoder.GetString(28963858));
		_gameObjectFactory.Build(StringDecoder.GetString(28964804));
		container.Build<HUDPracticeKillsPresenter>();
		container.Build<HUDPracticeHighScorePresenter>();

		base.BuildGameObjects();
	}

	public override void BuildClassesForContext()
	{
		container.Build<AIPlayerMovementController>();
		container.Build<AIInputManager>();
		container.Build<AIWeaponInputController>();
		container.Build<PlayerObjectCleaner>();
		container.Build<AIItemDestroyedTracker>();
		container.Build<AIMatchResultController>();
		// ControllBuildFinished runs only when AIActionCallbacks closes.
		container.Build<IActionCallbacks>().SubscribeOnClose(new System.Action(ControllBuildFinished));
	}

	private void ControllBuildFinished()
	{
		// Unlike the multiplayer starter, AISimulationStarter receives only the container.
		new AISimulationStarter(container).Start();
	}

	#endregion
}
