using System.Collections;
using System.Collections.Generic;
using Mothership;
using Mothership.Garage.Thumbnail;
using Svelto.Context;
using Svelto.ES.Legacy;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Ticker;
using UnityEngine;

/// <summary>
/// The garage's composition root. It binds the garage's classes, hands the scene's views to the
/// screens that show them and injects the scene's MonoBehaviours; once the context is up, it
/// registers the screens and opens the default one.
/// </summary>
public sealed class MainLevel : ICompositionRoot
{
    private readonly IContextNotifer _contextNotifier = new ContextNotifier();
    private readonly EnginesRoot _engines = new EnginesRoot();
    private readonly UnityTicker _ticker = new UnityTicker();
    private IContainer _container;
    private UnityContext _contextHolder;

    public void OnContextCreated(UnityContext contextHolder)
    {
        _contextHolder = contextHolder;
        _container = new ContextContainer(_contextNotifier);
        SetUpContainer();
        ErrorWindow.Init(new GameObjectFactory());

        _container.Build<TopBarScreen>().topBarGUI = View<TopBar>();
        _container.Build<SocialScreen>().social = View<Social>();
        _container.Build<InfoDialogueScreen>().SetInfoDialogue(View<GenericErrorDialogue>());
        _container.Build<BlurEffectToggle>().BlurEffect = View<InterfaceBlurEffect>();
        _container.Bind<IPanel>().AsSingle(new KitGuiController(View<XsollaUWekKitGUI>()));
        _container.Build<SocialEventListeners>();
        _container.Bind<CubeSelection>().AsSingle(View<CubeSelection>());

        foreach (MonoBehaviour behaviour in contextHolder.GetComponentsInChildren<MonoBehaviour>(true))
        {
            _container.Inject(behaviour);
        }

        // The mode buttons show whether the current robot may enter their mode; the classic one only
        // while it is active, as its view is made in its Awake.
        _container.Build<RankedAvailability>().AddStateChangedListener(View<BattleOnlineRankedButton>().SetButtonState);
        ClassicModeButton classic = View<ClassicModeButton>();
        _container.Build<ClassicAvailability>().AddStateChangedListener(state =>
        {
            if (classic.gameObject.activeInHierarchy)
            {
                classic.SetButtonState(state);
            }
        });

        // Build mode's editing input reaches the tool switcher, the mirror and the robot editor.
        var editingInput = new EditingInputEngine();
        _engines.AddEngine(editingInput);
        _ticker.Add(editingInput);
        _engines.AddComponent(_container.Build<EditingToolSwitcher>());
        _engines.AddComponent(_container.Build<MirrorEditingInput>());
        _engines.AddComponent(View<MachineEditor>());

        // The community robot shop: its list and a robot's details; and the upload of the current robot.
        var shop = _container.Build<CommunityRobotShopPresenter>();
        shop.SetListView(View<RobotShopCommunityListView>());
        shop.SetModelView(View<RobotShopModelView>());
        _engines.AddComponent(shop);
        var upload = _container.Build<RobotUploadPresenter>();
        upload.BindTriggerUploadView(View<TriggerUploadView>());
        upload.BindRobotSubmissionView(View<RobotSubmissionView>());
        upload.BindThumbnailCreator(View<ThumbnailCreator>());
    }

    public void OnContextInitialized()
    {
        var screens = new List<DialogueScreenBase>(_contextHolder.GetComponentsInChildren<PanelScreen>(true));
        screens.Add(_container.Build<TopBarScreen>());
        screens.Add(_container.Build<SocialScreen>());
        screens.Add(_container.Build<InfoDialogueScreen>());
        screens.Add(View<BattleCountdownScreen>());

        GuiScreenManager screenManager = _container.Build<GuiScreenManager>();
        screenManager.RegisterScreens(screens.ToArray());
        screenManager.ShowDefaultScreen();
        TaskRunner.Instance.Run(ShowAbuseNotices(_container.Build<AbuseNotificationQueue>()), true);

        _contextNotifier.NotifyFrameworkInitialized();
    }

    public void OnContextDestroyed()
    {
        _contextNotifier.NotifyFrameworkDeinitialized();
    }

    private void SetUpContainer()
    {
        _container.Bind<IServiceRequestFactory>().AsSingle<ServiceRequestFactory>();
        _container.Bind<ICursorMode>().AsSingle<CursorModeService>();
        _container.BindSelf<GuiScreenManager>();
        _container.BindSelf<BlurEffectToggle>();
        _container.BindSelf<TopBarScreen>();
        _container.BindSelf<SocialScreen>();
        _container.BindSelf<InfoDialogueScreen>();
        _container.BindSelf<EditingToolSwitcher>();
        _container.BindSelf<GameModeSelector>();
        _container.BindSelf<RankedAvailability>();
        _container.BindSelf<ClassicAvailability>();
        _container.BindSelf<CodeSubmitter>();
        _container.BindSelf<FirstVictoryBonusPresenter>();
        _container.BindSelf<BuildModeEventSource>();
        _container.BindSelf<GameplayEventSource>();
        _container.BindSelf<PlayerEventSource>();
        _container.BindSelf<ViewStateService>();
        _container.BindSelf<LevelUnlockTracker>();
        _container.BindSelf<UnlockRepository>();
        _container.Bind<IUnlockedItemsData>().AsSingle<UnlockedItems>();
        _container.Bind<ChatControllerBase>().AsSingle<MothershipChatController>();
        _container.BindSelf<ChatWidgetBridge>();
        _container.BindSelf<ChatChannelService>();
        _container.BindSelf<ChatChannelList>();
        _container.BindSelf<BlockList>();
        _container.BindSelf<WhisperService>();
        _container.BindSelf<ChatPolicy>();
        _container.BindSelf<LobbyEventSource>();
        _container.BindSelf<ChatDataSource>();
        _container.BindSelf<MessageLog>();
        _container.BindSelf<ChatLogService>();
        _container.BindSelf<SocialEventListeners>();
        _container.BindSelf<PlayerRank>();
        _container.Bind<IPlayerLevel>().AsSingle(_container.Build<PlayerRank>());
        _container.Bind<ILeagueChangeNotifier>().AsSingle(_container.Build<PlayerRank>());
        _container.Bind<IDispatchWorldSwitching>().AsSingle<WorldSwitchDispatcher>();
        _container.Bind<IGarageContext>().AsSingle(_container.Build<ViewStateService>());
        _container.Bind<ITierData>().AsSingle<TierData>();
        _container.Bind<IThumbnailLoader>().AsSingle<ThumbnailLoader>();
        var catalog = new CubeCatalog();
        _container.Bind<ICubeCatalog>().AsSingle(catalog);
        _container.Bind<ICubeDamageTable>().AsSingle(catalog);
        _container.Bind<ICubeInventory>().AsSingle<CubeInventory>();
        _container.Bind<ICubeHolder>().AsSingle<CubeHolder>();
        _container.BindSelf<PlayerMachineSet>();
        _container.BindSelf<MirrorEditingInput>();
        _container.BindSelf<CubeGunPresenter>();
        _container.BindSelf<CubeGunData>();
        _container.BindSelf<LobbyRegistration>();
        _container.BindSelf<LobbyStatusModel>();
        _container.BindSelf<SessionReportService>();
        _container.Bind<IObjectBuilder>().AsSingle(new ObjectBuilder(_container));
        _container.Bind<IGameObjectFactory>().AsSingle<GameObjectFactory>();
        _container.BindSelf<RobotShopLoadingPresenter>();
        _container.BindSelf<PlayerWallet>();
        _container.Bind<IWallet>().AsSingle(_container.Build<PlayerWallet>());
        _container.BindSelf<ItemUnlockChecker>();
        _container.BindSelf<UploadStatusService>();
        _container.Bind<ICubeDepotData>().AsSingle<CubeDepot>();
        _container.Bind<ShopPurchaseDialog>().AsSingle(View<ShopPurchaseDialog>());
    }

    // The abuse notices show one at a time, each once the one before is closed.
    private static IEnumerator ShowAbuseNotices(AbuseNotificationQueue notices)
    {
        while (notices.TryShowNext())
        {
            yield return null;
        }
    }

    // The scene's view of a kind, shown or hidden.
    private T View<T>()
    {
        return _contextHolder.GetComponentsInChildren<T>(true)[0];
    }
}
