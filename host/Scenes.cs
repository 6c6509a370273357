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

        // The first scene: the login form, the Steam panel, the error dialogue, the loading screen and the maintenance dialog.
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
                    Button("SteamLoginButton", login.SteamLogin.transform, login.OnClickLoginButton);
                    login.steamLogo = new GameObject("SteamLogo");
                    login.gameAnalytics = new GameObject("GameAnalytics");
                    login.gameAnalytics.SetActive(false);

                    GenericErrorDialogue dialog = Add<GenericErrorDialogue>("ErrorDialog");
                    dialog.titleLabel = Add<UILabel>("Title", dialog.transform);
                    dialog.bodyLabel = Add<UILabel>("Body", dialog.transform);
                    dialog.okLabel = Add<UILabel>("Label", Button("ErrorOkButton", dialog.transform, dialog.OnOkClicked).transform);
                    dialog.cancelButton = Button("ErrorCancelButton", dialog.transform, dialog.OnCancelClicked).gameObject;
                    dialog.cancelLabel = Add<UILabel>("Label", dialog.cancelButton.transform);
                    dialog.gameObject.SetActive(false);
                    login.errorDialog = dialog;

                    login.loadingScreen = Add<GenericLoadingScreen>("LoadingScreen");
                    login.loadingScreen.label = login.loadingScreen.gameObject.AddComponent<UILabel>();
                    login.loadingScreen.gameObject.SetActive(false);

                    MaintenanceDialog maintenance = Add<MaintenanceDialog>("MaintenanceDialog");
                    maintenance.bodyText = Add<UILabel>("Body", maintenance.transform);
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
