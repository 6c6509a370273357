using System;
using System.Collections;
using System.Collections.Generic;
using BCrypt.Net;
using Fabric;
using PlayerIOClient;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using UnityEngine;
using Utility;
using Console = Utility.Console;

namespace Login
{
    /// <summary>
    /// The Login class stores and validates the username and password provided by the user.
    /// </summary>
    public class Login: MonoBehaviour
    {
        /// <summary>
        /// Static, so it applies to every Login instance. Steam login also needs the Steam client
        /// to be running.
        /// </summary>
        public static bool SteamLoginEnabled = true;

        public UIInput username;
        //Attach to the UIInput for entering the user's Username or Email address
        public UIInput password; //Attach to the UIInput for entering the user's Password
        public UIToggle rememberMe; //Attach to the UIToggle for remembering the user's Password
        public GenericErrorDialogue errorDialog;
        public GenericLoadingScreen loadingScreen;
	    public GameObject steamLogo;
	    public GameObject gameAnalytics;

        public UIPanel Panel;
        public SteamLogin SteamLogin;
        public UISprite PanelDark;
        public UIButton LoginWithSteam;

        public bool RememberMe; //If this is true then the username and password will always be the same, otherwise they are not saved

        private string _username;
        private string _password;
        /// <summary>
        /// Set by the pre-authentication check and read again by ReportError.
        /// </summary>
        private bool _hasAuthenticationSucceeded = false;

        private ITaskRoutine _loadingRoutine;
        private LoginFunnel _funnel;

        private bool _useSteamIcon = true;

        /// <summary>
        /// This is the hand-off from callbacks to Update: any non-empty value opens the error
        /// dialog on the next frame.
        /// </summary>
        private string _errorMessage = string.Empty;
        private string _stackTrace = string.Empty;
        
        private IServiceRequestFactory _serviceRequestFactory;

        //This is the Unity Awake Function which gets called when the object is instantiated.
        private void Awake()
        {
            //Setup logging.
            UnityLoggerCallback.AddLogger(LogCallback);

            // Created first in Awake so that GameStarted is the first funnel stage sent.
            _funnel = new LoginFunnel();
            _funnel.GameStarted();

            Application.targetFrameRate = 60;
            FindSensibleScreenRes();

            CustomLoggerThread.Init();
            LocalizedStringsInitializer.RegisterLocalization();
	        MainThreadCaller.Init();
	        ConfigInitializer.Initialize();
	        LocalizationSetup.RegisterStringPairs();
	        StartupServices.Initialize();

	        Console.Log("System Date " + DateTime.Now);
	        Console.Log("System Date (Utc) " + DateTime.UtcNow);
            Console.Log("System RAM " + SystemInfo.systemMemorySize);
            Console.Log("System CPU " + SystemInfo.processorType);
            Console.Log("System OS " + SystemInfo.operatingSystem);
        }

        void OnDestroy()
        {
            //Clean up.
            UnityLoggerCallback.RemoveLogger(LogCallback);
            // The logger is removed first, so later exceptions no longer reach this screen's
            // dialog.
            GenericErrorCatch.Init();
        }

        void LogCallback(string condition, string stackTrace, LogType type, string timestamp)
        {
            //Catch error logs.
            if (type == LogType.Exception || type == LogType.Assert)
            {
                // Any exception or assert logged while this object exists lands here and
                // overwrites a pending message. Update then shows it as a login error.
                _errorMessage = condition;
                _stackTrace = stackTrace;
            }
        }

        //This is the Unity Start function which gets called after Awake
        private void Start()
        {
            //Hide panel is we aren't in steam
            SetupPanels(SteamHelper.GetInstance().IsSteamClientLaunched() && SteamLoginEnabled);

            username.value = string.Empty;
            password.value = string.Empty;

            //Load their username and password from the player preferences
            _username = StringUtil.Decrypt(PlayerPrefs.GetString(Local.PlayerPrefs.Username));
            _password = StringUtil.Decrypt(PlayerPrefs.GetString(Local.PlayerPrefs.Token));
            // A missing key reads as 0, so RememberMe defaults to off.
            RememberMe = PlayerPrefs.GetInt("RememberMe") == 1;

            username.isSelected = true;
            username.value = _username;
            password.value = _password;
            rememberMe.value = RememberMe;

            _serviceRequestFactory = new ServiceRequestFactory();
        }

        private void SetupPanels(bool show)
        {
			steamLogo.SetActive(show);

	        // The Steam panel replaces the classic one only when Steam is running and enabled, no
	        // username is saved and RememberMe is off. The Steam logo depends on the first two
	        // conditions only.
	        show = show && !PlayerPrefs.HasKey(Local.PlayerPrefs.Username) && PlayerPrefs.GetInt("RememberMe", 0) == 0;

            Show(!show);
            SteamLogin.Show(show);
        }

        //Finds a resolution in the detected resolutions which is at least 800x600. If it finds one it sets that as the resolution.
        private static void FindSensibleScreenRes()
        {
            var availableResolutions = Screen.resolutions;
            var foundMatch = false;
            foreach (var res in availableResolutions)
            {
                // The current size is kept only if it is in the list; only the width is compared
                // with 800.
                if (Screen.width == res.width && Screen.height == res.height	&& Screen.width >= 800)
                {
                    foundMatch = true;
                    break;
                }
            }

            //If we didn't find a sensible resolution then default to a decent one
            if (!foundMatch)
            {
                // false requests windowed mode, so a start with no match ends in a 1024x768
                // window.
                Screen.SetResolution(1024, 768, false);
            }			
        }

        //This function gets called when the value of the UIInput for password gets submitted. It sets _password
        public void OnSubmitPassword()
        {
            SetPassword(UIInput.current.value);
        }

        private void SetPassword(string pass)
        {
            _password = pass;
        }

        //This function gets called when the value of the UIInput for username gets submitted. It sets _username
        public void OnSubmitUsername()
        {
            SetUsername(UIInput.current.value);
        }

        private void SetUsername(string username)
        {
            this._username = username;
        }

        //This function gets called when the value of the RememberMe toggle gets changed. It sets _rememberMe to its new value.
        public void OnValueChangeRememberMe()
        {
            RememberMe = rememberMe.value;
        }

        //This function triggers when the Register Button is clicked from the Login screen. This opens up the registration window
        public void OnClickRegisterButton()
        {
            Application.OpenURL("http://portal.example/secure/Register");
        }

        //This function gets called when the Login button gets clicked
        public void OnClickLoginButton()
        {
            // Clicks are ignored while an error is on screen.
            if (errorDialog.isOpen)
            {
                return;
            }

            if (ValidateLoginForm())
            {
                // The pre-authentication check runs first. RoboAuthService then calls
                // ConnectToBackend on success, TryClassicPlayerIOAuth for direct PlayerIO password
                // login, or OnLoginError.
                PreAuthentication(() => {
                    //Start the process of signing in.
                    SetLoadingMessage(ErrorCode2.AUTHENTICATING);
                    ShowLoadingScreen(true);

                    //Call the static RoboAuthService.Authenticate function. The function takes two anonymous functions to call if succesful or failed.
                    RoboAuthService.Authenticate(_username, _password, (result) => { ConnectToBackend(result); }, TryClassicPlayerIOAuth, OnLoginError);
                });
            }
        }
        
        //We need to ensure the pre-authentication check has passed before trying to login
        public void PreAuthentication(Action onPreAuthComplete)
        {
            _funnel.LoginButtonClicked();
            ShowLoadingScreen(true);

            Console.Log("Checking if EAC is running");
            SetLoadingMessage(ErrorCode2.LOAD_CONFIG_DATA);
            TaskRunner.Instance.Run(RetryPreAuthentication(onPreAuthComplete), false);
        }

        //Called from both logins. Tells the loading screen to show. If hide is true then it will hide the loading screen.
        public void ShowLoadingScreen(bool show)
        {
            loadingScreen.gameObject.SetActive(show);
        }

        // Shows/Hides the player login widget.
        public void Show(bool show)
        {
            if (Panel != null)
            {
                Panel.enabled = show;
                Panel.gameObject.SetActive(show);
                if (SteamLoginEnabled == false || 
                    SteamHelper.GetInstance().IsSteamClientLaunched() == false)
                {
                    if (_useSteamIcon == true)
                    {
                        // _useSteamIcon ensures the backdrop shrinks by 36 only once, however
                        // often Show is called.
                        PanelDark.GetComponent<UISprite>().height -= 36;
                        LoginWithSteam.enabled = false;
                        LoginWithSteam.gameObject.SetActive(false);
                        _useSteamIcon = false;
                    }
                }
            }
        }

        public void OnSwapToSteamLoginClicked()
        {
            Show(false);
            SteamLogin.Show(true);
        }

        //Logs you in via Basic authentication. This is the legacy login where you use your normal user/pass. This is also what logs in SteamLogin in its fallback scenario.
        public void ConnectToPlayerIOUsingBasic(Dictionary<string, object> response)
        {
            //Store the username.
            _username = response["Username"] as string;
            //Store other important login attributes
            List<object> tags = response["UserTags"] as List<object>;
            PlayerIOSession.StoreAccountInfo(_username, tags);

            //Connect to the PlayerIO backend.
            SetLoadingMessage(ErrorCode2.CONNECTING_TO_SERVER);

            // The response must hold "Username", "UserTags" and "PlayerIOConnect" with "type" and
            // "token". A missing key throws KeyNotFoundException, and a value of another type
            // becomes null through "as".
            Dictionary<string, object> authConnect = response["PlayerIOConnect"] as Dictionary<string, object>;
            string authConnectAuthType = authConnect["type"] as string;
            string authConnectToken = authConnect["token"] as string;

            // Success continues through OnLoginSuccess into the EAC, version, maintenance and
            // garage checks.
            ConnectionManager.GetInstance().AuthenticateWithToken(authConnectAuthType, authConnectToken, OnLoginSuccess, OnLoginError);
        }

        public void OnClickRecoverPassword()
        {
            Application.OpenURL("http://portal.example/secure/RecoverPassword");
        }

        //This functions gets called as soon as a successful login has completed. It stores the username/password and moves onto validating the EAC
        public void OnLoginSuccess(Client newClient)
        {
            _funnel.LoginSucceeded();

            //Store the username and password.
            if (RememberMe)
            {
                // Start reads these keys back with Decrypt, so both sides must keep using the same
                // key names.
                PlayerPrefs.SetInt("RememberMe", 1);
                //Encrypt the username and password.
                PlayerPrefs.SetString(Local.PlayerPrefs.Username, StringUtil.Encrypt(_username));
                PlayerPrefs.SetString(Local.PlayerPrefs.Token, StringUtil.Encrypt(_password));
            }
            else
            {
                // Only the token is deleted; the saved username stays, which also keeps
                // SetupPanels from opening the Steam panel on later starts.
                PlayerPrefs.SetInt("RememberMe", 0);
                PlayerPrefs.DeleteKey(Local.PlayerPrefs.Token);
            }

            Console.Log("Logged In!");

            SetLoadingMessage(ErrorCode2.ENTERING_EAC);
            // The rest of the chain runs only after EAC reports ready. An EAC error is stored for
            // Update to show on the main thread.
            EasyAntiCheatClient.WaitForReady(() =>
            {
                _funnel.EACConnected();
                Console.Log("EAC Connection Successfull");
                ValidateEac(newClient);
            }, errorMessage =>
            {
                ShowLoadingScreen(false);
                string message = "Error starting EAC: " + errorMessage;
                _errorMessage = message;
            });
        }

        public void OnLoginFail(PlayerIOError error)
        {
            // The PlayerIOError is passed on as an Exception, so its Message and StackTrace reach
            // the dialog.
            OnLoginError(error);
        }

        //Sets the error to the exception's message.
        public void OnLoginError(Exception e)
        {
            // Plays the menu-closed sound whenever a login error arrives.
            EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIMenuClosed));
            _errorMessage = e.Message;
            _stackTrace = e.StackTrace;
        }

        //This coroutine waits for the pre-authentication check and continues the login if it succeeded.
        private IEnumerator RetryPreAuthentication(Action onPreAuthComplete)
        {
            // The result is kept in _hasAuthenticationSucceeded, which also decides whether
            // ReportError sends errors on. On failure, Update hides the loading screen when it
            // shows the message.
            yield return MaintenanceChecker.Check((r) => _hasAuthenticationSucceeded = r);

            if (_hasAuthenticationSucceeded)
            {
                onPreAuthComplete();
            }
            else
            {
                _errorMessage = "Authentication Failed.";
            }
        }

        private void TryClassicPlayerIOAuth()
        {
            PlayerIOSession.StoreAccountInfo(_username);
            SetLoadingMessage(ErrorCode2.CONNECTING_TO_SERVER);
            //Call the static playerIO login function. Pass it the username and password.
            ConnectionManager.GetInstance().AuthenticateWithPassword(_username, _password, (c) => {
                // Migration happens only on this classic path, after PlayerIO has accepted the
                // password and before OnLoginSuccess.
                MigrateAccountToNewSystem();
                OnLoginSuccess(c);
            }, OnLoginError);
        }

        //Sets the current loading message to display.
        private void SetLoadingMessage(ErrorCode2 currentAction)
        {
            loadingScreen.text = Localizer<LocalizedKey>.GetInstance().GetBody(currentAction);
        }

        private bool ValidateLoginForm()
        {
            // Reads the inputs directly because the submit handlers fire only on submit. The
            // fields are copied only when both inputs are non-empty.
            if (username.value == string.Empty)
            {
                _errorMessage = Localizer<LocalizedKey>.GetInstance().GetBody(ErrorCode2.LOGIN_FAIL_USERNAME);
                return false;
            }
            if (password.value == string.Empty)
            {
                _errorMessage = Localizer<LocalizedKey>.GetInstance().GetBody(ErrorCode2.LOGIN_FAIL_PASSWORD);
                return false;
            }
            //Make sure we have the latest usernames
            SetUsername(username.value);
            SetPassword(password.value);
            return true;
        }

        //This function migrates passwords from PlayerIO to the new secure storage.
        private void MigrateAccountToNewSystem()
        {
            // Cost 8 means 2^8 = 256 key-setup rounds. Only the hash is passed to Migrate,
            // together with the PlayerIO user id.
            var newUsr = BCrypt.Net.BCrypt.HashPassword(_password, 8);
            RoboAuthService.Migrate(ConnectionManager.GetInstance().GetUserId(), newUsr);
        }

        private void ValidateEac(Client client)
        {
            SetLoadingMessage(ErrorCode2.LOGIN_CONNECT_TO_EAC);
            // The version check starts only once the client session reports EAC validated.
            ClientSession.StartClient(client, () =>
            {
                _funnel.EACValidated();
                Console.Log("EAC Validated");
                InitiateVersionCheck(client);
            });
        }

        //Checked with the Version API and gets the version over the PlayerIO SDK.
        private void InitiateVersionCheck(Client client)
        {
            SetLoadingMessage(ErrorCode2.LOGIN_CHECK_GAME_VERSION);
            // ValidateLoginInPlayerIO receives the server version and test info, then moves on to
            // the maintenance check.
            CheckGameVersion.Instance.StartVersionCheck(client, ValidateLoginInPlayerIO);
        }

        private void ValidateLoginInPlayerIO(int serverVersion, ABTesting.TestInfo info)
        {
            _funnel.LastBuildChecked();
            Console.Log("Finished version check");
            BuildInfoStore.SetupCodeDependentTesting(info);
            CheckMaintenance(serverVersion);
        }

        //Check if Maintenance Mode is active before validating the user
        private void CheckMaintenance(int serverVersion)
        {
            // Analytics starts here, only after login, with the server version and username.
            AnalyticsTracker.Initialise(serverVersion.ToString(), _username);
            gameAnalytics.SetActive(true);
            EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIMenuOpen));
            SetLoadingMessage(ErrorCode2.JOINING_ROBOCRAFT);
            _funnel.RequestingMaintenanceMode();
            
            MaintenanceModeRequest maintenanceRequest = _serviceRequestFactory.Create<MaintenanceModeRequest>();
            maintenanceRequest.SetAnswer(new ServiceAnswer<MaintenanceResponse>((response) =>
            {
                // While maintenance is active, its message is shown as a login error and no
                // further requests are sent.
                if (response.IsMaintenanceModeActive())
                {
                    _errorMessage = response.GetMaintenanceMessage();
                }
                else
                {
                    SetLoadingMessage(ErrorCode2.VALIDATE_USER);
                    _funnel.RequestingUserValidation();

                    // The quality and profile requests run side by side. Only the profile answer
                    // continues to the garage check, and either failure shows an error.
                    UserValidationRequest userValidationRequest = _serviceRequestFactory.Create<UserValidationRequest>();
                    userValidationRequest.SetAnswer(new ServiceAnswer<QualityConfigResponse>(OnQualityConfigReceived, HandleLoginFailure));
                    userValidationRequest.Execute();
                    
                    UserProfileRequest validateRequest = _serviceRequestFactory.Create<UserProfileRequest>();
                    validateRequest.SetAnswer(new ServiceAnswer<UserProfileResponse>((resp) => {
                        _funnel.UserValidated();
                        Console.Log("User Validated");
                        PlayerSettingsApplier.ApplyValue1(resp.Value1);
                        PlayerSettingsApplier.ApplyValue3(resp.Value3);
                        PlayerSettingsApplier.ApplyValue6(resp.Value6);
                        PlayerSettingsApplier.ApplyValue7(resp.Value7);
                        PlayerSettingsApplier.ApplyValue2(resp.Value2);
                        PlayerSettingsApplier.ApplyValue4(resp.Value4);
                        PlayerSettingsApplier.ApplyValue5(resp.Value5);
                        AnalyticsTracker.SetPlayerGroup(resp.PlayerGroup);

                        //Step two: Now we can validate the garage, since we are authenticated.
                        ValidateGarages();
                    }, HandleLoginFailure));
                    validateRequest.Execute();
                }
            }, HandleLoginFailure));
            maintenanceRequest.Execute();
        }

        private void ReportError(string title, string message, string stackTrace)
        {
            // Errors go to ErrorReporter only after the pre-authentication check has passed. The
            // loading routine is stopped either way.
            if (_hasAuthenticationSucceeded)
            {
                ErrorReporter.Report(title, message, stackTrace, null);
            }

            if (_loadingRoutine != null)
            {
                _loadingRoutine.Stop();
            }
        }

        private void HandleLoginFailure(ServiceBehaviour error)
        {
            // The server's error body is shown as is.
            _errorMessage = error.errorBody;
        }

        private void OnQualityConfigReceived(QualityConfigResponse response)
        {
            AutoQualityChooser qualityChooser = new AutoQualityChooser();
            qualityChooser.CalculateQualityLevels(response.SuggestedLevel, response.MinimumLevel);
        }

        private void ValidateGarages()
        {
            loadingScreen.text = Localizer<LocalizedKey>.GetInstance().GetBody(ErrorCode2.VALIDATE_GARAGES);

            //Call the api to validate the garages
            IServiceRequestFactory serviceRequestFactory = new ServiceRequestFactory();
            GarageValidationRequest validateGaragesRequest = serviceRequestFactory.Create<GarageValidationRequest>();
            validateGaragesRequest.SetAnswer((new ServiceAnswer(() =>
            {
                _funnel.GaragesValidated();
                Console.Log("Garages Validated");

                _funnel.LoadingGameData();

                // Kept so that ReportError can stop garage loading if a later error is shown.
                _loadingRoutine = GameDataLoader.StartGarageLoading(false, loadingScreen);

            }, ValidateGaragesFail)));
            validateGaragesRequest.Execute();
        }

        void Update()
        {
            //This is here because we need to find the message in the Update loop because the login callback comes in on a different thread
            if (_errorMessage != string.Empty)
            {
                try
                {

                    bool isFatal = false;
                    Console.LogError("Error!!! " + _errorMessage);
                    ReportError(":rotating_light: Exception in Login.cs", _errorMessage, _stackTrace);

                    // If the message contains any of these codes, or the game-version marker
                    // below, the button becomes Quit and pressing it ends the application.
                    isFatal = _errorMessage.Contains(EACException.CODE_ERROR) || _errorMessage.Contains(CheckGameVersionException.CODE_ERROR) || _errorMessage.Contains(ValidateEACException.CODE_ERROR) || _errorMessage.Contains("[IMAC|8100116]");

                    if(_errorMessage.Contains("[Gameversion]"))
                    {
                        isFatal = true;
                        //remove gameversion from error message
                        int position = _errorMessage.IndexOf("[Gameversion]");
                        // Everything up to and including the marker is dropped, including any text
                        // before it. For example, "E12 [Gameversion]Please update" is shown as
                        // "Please update".
                        _errorMessage = _errorMessage.Remove(0, position + "[Gameversion]".Length);
                    }

                    //End the login loading screen.
                    ShowLoadingScreen(false);

                    string errorTitle = Localizer<LocalizedKey>.GetInstance().GetTitle(ErrorCode2.LOGIN_FAIL);
                    // If the marker was the last text, the message is now empty, so the generic
                    // LOGIN_FAIL body is shown instead.
                    string errorMessage = _errorMessage == string.Empty ? Localizer<LocalizedKey>.GetInstance().GetBody(ErrorCode2.LOGIN_FAIL) : _errorMessage;
                    string errorButton = isFatal ? "Quit" : "Close";
                    var errorData = new GenericErrorData(errorTitle, errorMessage, errorButton, () => {
                        // Re-enabling resumes Update, which then shows any error that arrived
                        // while the dialog was open.
                        enabled = true;
                        if (isFatal)
                        {
                            Application.Quit();
                        }
                        else
                        {
                            errorDialog.Close();
                        }
                    });

                    //Report the errro to the the generic error dialog. Ideally this will be the only place that this class prints an error to the user.
                    errorDialog.Open(errorData);
                    // This is cleared before the script is disabled so the same error is not shown
                    // twice. Errors that arrive while the dialog is open overwrite this one field,
                    // so only the latest is shown after the dialog button re-enables the script.
                    _errorMessage = string.Empty;

                    //Disable this script to stop the update loop from firing while an error is showing.
                    enabled = false;
                }
                catch (Exception e)
                {
                    Console.LogError("Exception Failure In Login.Update: " + e.Message);

                    ReportError("Exception Failure In Login.Update: ", e.Message, e.StackTrace);
                    // Cleared here too, otherwise the same failing message would throw again on
                    // every frame.
                    _errorMessage = string.Empty;
                }
            }
        }

        private void ConnectToBackend(Dictionary<string, object> response)
        {
            //Only login via Steam if we are in steam.
            if (SteamHelper.GetInstance().IsSteamClientLaunched() && SteamLoginEnabled)
            {
                // All three outcomes of the Steam link continue with the basic PlayerIO
                // connection, so linking never blocks login.
                SteamLogin.LinkWithSteam(_username, _password, 
                    () => ConnectToPlayerIOUsingBasic(response),
                    () => ConnectToPlayerIOUsingBasic(response), 
                    (ignored) => ConnectToPlayerIOUsingBasic(response));
            }
            else//Just authenticate using PlayerIO like normal
            {
                ConnectToPlayerIOUsingBasic(response);
            }
        }

        private void ValidateGaragesFail(ServiceBehaviour response)
        {
            _errorMessage = "Failed to download garage data: " + response.errorBody;
        }
    }
}
