// The scenes the host can start, by name.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace Host
{
    public static class Scenes
    {
        public static readonly Dictionary<string, Scene> All = new Dictionary<string, Scene>
        {
            { "core", Core() },
            { "login", LoginScene() },
            { "robot", RobotScene.Create() },
            { "battle", BattleScene.Create<SimulationMultiplayerContext>() },
            { "practice", BattleScene.Create<SimulationSinglePlayerAIContext>() },
            { "weapons", WeaponsScene.Create() },
            { "debug", DebugScene.Create() },
            { "mothership", MothershipScene() },
            { "legs", MovementScenes.Legs() },
            { "cubelegs", MovementScenes.CubeLegs() },
            { "tracks", MovementScenes.Tracks() },
            { "skis", MovementScenes.Skis() },
            { "wheels", MovementScenes.Wheels() },
            { "rotor", MovementScenes.Rotor() },
        };

        // The host scene a scene name of the game stands for, if this build has it.
        public static string Find(string gameSceneName)
        {
            foreach (string name in All.Keys)
            {
                if (string.Equals(name, gameSceneName, StringComparison.OrdinalIgnoreCase))
                {
                    return name;
                }
            }
            return null;
        }

        static T Add<T>(string name, Transform parent = null) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            return go.AddComponent<T>();
        }

        static UIButton Button(string name, Transform parent, EventDelegate.Callback onClick)
        {
            UIButton button = Add<UIButton>(name, parent);
            EventDelegate.Add(button.onClick, onClick);
            return button;
        }

        // The error dialogue, hidden; its buttons are PREFIXOkButton and PREFIXCancelButton.
        static GenericErrorDialogue ErrorDialogue(string name, Transform parent, string prefix)
        {
            GenericErrorDialogue dialog = Add<GenericErrorDialogue>(name, parent);
            dialog.titleLabel = Add<UILabel>("Title", dialog.transform);
            dialog.bodyLabel = Add<UILabel>("Body", dialog.transform);
            dialog.okLabel = Add<UILabel>("Label", Button(prefix + "OkButton", dialog.transform, dialog.OnOkClicked).transform);
            dialog.cancelButton = Button(prefix + "CancelButton", dialog.transform, dialog.OnCancelClicked).gameObject;
            dialog.cancelLabel = Add<UILabel>("Label", dialog.cancelButton.transform);
            dialog.gameObject.SetActive(false);
            return dialog;
        }

        static PanelScreen Panel(string name, Transform parent, GuiScreens screen, TopBarStyle style, ShortCutMode shortCutMode, bool modal)
        {
            PanelScreen panel = Add<PanelScreen>(name, parent);
            panel.screen = screen;
            panel.style = style;
            panel.shortCutMode = shortCutMode;
            panel.modal = modal;
            panel.blur = modal;
            panel.gameObject.SetActive(false);
            return panel;
        }

        // A mode button's lock, hidden, and the lock's reason label.
        static GameObject Lock(Transform button, out UILabel reason)
        {
            var lockObject = new GameObject(button.name.Replace("Button", "Lock"));
            lockObject.transform.SetParent(button, false);
            reason = Add<UILabel>("Reason", lockObject.transform);
            lockObject.SetActive(false);
            return lockObject;
        }

        // The garage: the EditorContext and, under it, the screens, the top bar, the mode buttons, the code screen and the panels.
        static Scene MothershipScene()
        {
            return new Scene
            {
                Build = () =>
                {
                    // The anti-cheat client that the start-up (the login scene) leaves running.
                    if (UnityEngine.Object.FindObjectOfType<EasyAntiCheatClient>() == null)
                    {
                        new GameObject("EasyAntiCheat").AddComponent<EasyAntiCheatClient>();
                    }
                    Transform root = Add<EditorContext>("Mothership").transform;
                    Camera uiCamera = Add<Camera>("UICamera", root);
                    uiCamera.orthographic = true;
                    uiCamera.orthographicSize = 1f;
                    uiCamera.gameObject.AddComponent<InterfaceBlurEffect>().enabled = false;

                    Mothership.TopBar topBar = Add<Mothership.TopBar>("TopBar", root);
                    topBar.buildModeButton = Add<UIButton>("BuildModeButton", topBar.transform).gameObject;
                    topBar.leagueActiveButton = Add<UIButton>("LeagueActiveButton", topBar.transform).gameObject;
                    topBar.leagueInactiveButton = Add<UIButton>("LeagueInactiveButton", topBar.transform).gameObject;
                    topBar.leagueActiveButton.SetActive(false);
                    topBar.gameObject.SetActive(false);

                    Transform garage = Panel("Garage", root, GuiScreens.Garage, TopBarStyle.Default, ShortCutMode.AllShortCuts, false).transform;
                    Panel("BuildMode", root, GuiScreens.BuildMode, TopBarStyle.Default, ShortCutMode.AllShortCuts, false);
                    Panel("PaintColorSelector", root, GuiScreens.PaintColorSelector, TopBarStyle.Default, ShortCutMode.AllShortCuts, false);
                    BattleCountdownScreen countdown = Add<BattleCountdownScreen>("BattleCountdown", root);
                    countdown.statusLabel = Add<UILabel>("LobbyStatus", countdown.transform);
                    countdown.queueLabel = Add<UILabel>("QueueInfo", countdown.transform);
                    Button("LeaveQueueButton", countdown.transform, countdown.OnLeaveQueueClicked);
                    countdown.gameObject.SetActive(false);
                    Panel("PracticeMode", root, GuiScreens.PracticeMode, TopBarStyle.FullScreenInterface, ShortCutMode.AllShortCuts, true);
                    Panel("PauseMenu", root, GuiScreens.PauseMenu, TopBarStyle.OffScreen, ShortCutMode.OnlyEsc, true);

                    var ranked = Add<UIButton>("RankedButton", garage).gameObject.AddComponent<Mothership.BattleOnlineRankedButton>();
                    ranked.lockGameObject = Lock(ranked.transform, out ranked.lockInfoLabel);
                    var classic = Add<UIButton>("ClassicButton", garage).gameObject.AddComponent<Mothership.ClassicModeButton>();
                    classic.lockGameObject = Lock(classic.transform, out classic.lockInfoLabel);
                    Add<UIButton>("PracticeButton", garage).gameObject.AddComponent<EnterPlanetSinglePlayerButton>();
                    Add<UIButton>("BossButton", garage).gameObject.AddComponent<EnterPlanetBossButton>();
                    Add<UIButton>("MultiplayerButton", garage).gameObject.AddComponent<EnterPlanetMultiplayerButton>();

                    UIViewport viewport = Add<UIViewport>("RobotCamera", root);
                    viewport.gameObject.AddComponent<Camera>();
                    viewport.sourceCamera = uiCamera;
                    viewport.topLeft = new GameObject("ViewTopLeft").transform;
                    viewport.topLeft.SetParent(garage, false);
                    viewport.topLeft.localPosition = new Vector3(-1f, 0.8f, 0f);
                    viewport.bottomRight = new GameObject("ViewBottomRight").transform;
                    viewport.bottomRight.SetParent(garage, false);
                    viewport.bottomRight.localPosition = new Vector3(0.5f, -0.6f, 0f);

                    EnterCodeScreen code = Add<EnterCodeScreen>("EnterCode", root);
                    Button("RedeemCodeButton", garage, code.Show);
                    code.codeLabel = Add<UILabel>("CodeLabel", code.transform);
                    Add<UIInput>("CodeInput", code.transform).label = code.codeLabel;
                    Button("SubmitCodeButton", code.transform, code.OnCodeSubmitted);
                    code.confirmPanel = Add<UIPanel>("ConfirmPanel", code.transform);
                    CloseWindowOnClick close = Add<CloseWindowOnClick>("CloseCodeButton", code.transform);
                    close.parent = code.gameObject;
                    EventDelegate.Add(close.gameObject.AddComponent<UIButton>().onClick, close.Close);

                    Add<Social>("Social", root).gameObject.SetActive(false);
                    ChatWidget(root);
                    ErrorDialogue("InfoDialog", root, "Info");
                    Add<XsollaUWekKitGUI>("KitPanel", root).gameObject.SetActive(false);
                    Add<FirstVictoryBonusView>("FirstVictoryBonus", root).gameObject.SetActive(false);
                    FirstVictoryBonusView mega = Add<FirstVictoryBonusView>("MegaFirstVictoryBonus", root);
                    mega.isMega = true;
                    mega.gameObject.SetActive(false);

                    ShortCutKeys keys = Add<ShortCutKeys>("ShortCutKeys", root);
                    keys.keys = new[] { KeyCode.Escape, KeyCode.Tab, KeyCode.G, KeyCode.B, KeyCode.F, KeyCode.Return };
                    keys.screens = new[] { GuiScreens.PauseMenu, GuiScreens.None, GuiScreens.Garage, GuiScreens.BuildMode, GuiScreens.Social, GuiScreens.BattleCountdown };

                    Resources.prefabs[GuiConstants.GENERIC_ERROR] = () => ErrorDialogue(GuiConstants.GENERIC_ERROR, null, "Error").gameObject;
                    GarageObjects.Add(root);
                    ShopObjects.Add(root);
                },
            };
        }

        // The chat widget: five lines, the tab label, the input, the tabs (with their flashers) and, beside it, the chat button that flashes for unseen messages.
        internal static void ChatWidget(Transform root)
        {
            HUDChatWidget chat = Add<HUDChatWidget>("Chat", root);
            chat.serverText = new UILabel[5];
            for (int i = 0; i < chat.serverText.Length; i++)
            {
                chat.serverText[i] = Add<UILabel>("ChatLine" + i, chat.transform);
            }
            chat.tabText = Add<UILabel>("ChatTab", chat.transform);
            chat.editText = Add<ChatInput>("ChatInput", chat.transform);
            chat.editText.label = Add<UILabel>("Label", chat.editText.transform);
            EventDelegate.Add(chat.editText.onSubmit, chat.OnSubmit);
            chat.serverTextBackground = Add<UISprite>("ChatBackground", chat.transform);
            chat.toggles = new GameObject[5];
            for (int i = 0; i < chat.toggles.Length; i++)
            {
                var toggle = (HUDChatWidget.ToggleType)i;
                chat.toggles[i] = Flasher(toggle + "Tab", chat.transform).gameObject;
                EventDelegate.Add(chat.toggles[i].GetComponent<UIButton>().onClick, () => chat.SelectTab(toggle));
            }
            chat.flasher = Flasher("ChatButton", root);
            chat.flasher.label = Add<UILabel>("Unseen", chat.flasher.transform);
        }

        static ChatFlasher Flasher(string name, Transform parent)
        {
            UIButton button = Add<UIButton>(name, parent);
            button.gameObject.AddComponent<UISprite>();
            ChatFlasher flasher = button.gameObject.AddComponent<ChatFlasher>();
            flasher.sprite = button;
            return flasher;
        }

        // The first scene: the login form, the Steam panel, the error dialogue, the loading screen and the maintenance dialog with its quit button.
        static Scene LoginScene()
        {
            return new Scene
            {
                Build = () =>
                {
                    Login.Login login = Add<Login.Login>("Login");
                    login.Panel = Add<UIPanel>("LoginPanel");
                    Transform panel = login.Panel.transform;
                    login.username = Add<LoginInput>("Username", panel);
                    login.password = Add<UIInput>("Password", panel);
                    login.rememberMe = Add<UIToggle>("RememberMe", panel);
                    EventDelegate.Add(login.username.onSubmit, login.OnSubmitUsername);
                    EventDelegate.Add(login.password.onSubmit, login.OnSubmitPassword);
                    EventDelegate.Add(login.rememberMe.onChange, login.OnValueChangeRememberMe);
                    Button("LoginButton", panel, login.OnClickLoginButton).gameObject.AddComponent<Login.LoginButton>();
                    Button("RegisterButton", panel, login.OnClickRegisterButton);
                    Button("RecoverPasswordButton", panel, login.OnClickRecoverPassword);
                    login.LoginWithSteam = Button("LoginWithSteam", panel, login.OnSwapToSteamLoginClicked);
                    login.PanelDark = Add<UISprite>("PanelDark", panel);
                    login.SteamLogin = Add<SteamLogin>("SteamLogin");
                    login.SteamLogin.login = login;
                    Button("SteamLoginButton", login.SteamLogin.transform, login.SteamLogin.OnClickLoginButton);
                    login.steamLogo = new GameObject("SteamLogo");
                    login.gameAnalytics = new GameObject("GameAnalytics");
                    login.gameAnalytics.SetActive(false);

                    login.errorDialog = ErrorDialogue("ErrorDialog", null, "Error");

                    login.loadingScreen = Add<GenericLoadingScreen>("LoadingScreen");
                    login.loadingScreen.label = login.loadingScreen.gameObject.AddComponent<UILabel>();
                    login.loadingScreen.gameObject.SetActive(false);

                    MaintenanceDialog maintenance = Add<MaintenanceDialog>("MaintenanceDialog");
                    maintenance.bodyText = Add<UILabel>("Body", maintenance.transform);
                    Button("QuitButton", maintenance.transform, () => new Svelto.SignalChain.SignalChain(maintenance.transform).Send(ButtonType.QuitGame));
                    maintenance.gameObject.SetActive(false);
                },
            };
        }

        // The engine's core: the main-thread hand-off, a rotating object and a billboard facing the camera.
        static Scene Core()
        {
            Transform spinner = null;
            Transform billboard = null;
            return new Scene
            {
                Build = () =>
                {
                    var camera = new GameObject("Camera", typeof(Camera));
                    camera.transform.position = new Vector3(0f, 2f, -10f);
                    spinner = new GameObject("Spinner", typeof(ContinuousRotation)).transform;
                    billboard = new GameObject("Billboard", typeof(LookAtCamera)).transform;
                    billboard.position = new Vector3(4f, 0f, 0f);
                },
                Started = () =>
                {
                    MainThreadCaller.Init();
                    int mainThread = Thread.CurrentThread.ManagedThreadId;
                    var worker = new Thread(() => MainThreadCaller.Instance.PushAction(() =>
                        Debug.Log("main-thread action ran in frame " + Time.frameCount + " on the main thread: " + (Thread.CurrentThread.ManagedThreadId == mainThread))));
                    worker.Start();
                    worker.Join();
                    Debug.Log("worker thread queued an action");
                },
                Report = () =>
                {
                    Debug.Log("t=" + Time.time.ToString("0.00") + " Spinner yaw " + spinner.eulerAngles.y.ToString("0.0")
                        + ", Billboard rotation " + billboard.eulerAngles + " forward " + billboard.forward);
                },
            };
        }
    }
}
