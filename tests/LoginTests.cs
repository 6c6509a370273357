using Xunit;

public class LoginTests
{
    const string SignIn = "type Username pilot\ntype Password Sk1es-Open\nclick LoginButton\nwait 30\n";

    static string Body(ErrorCode2 code)
    {
        return Localizer<LocalizedKey>.GetInstance().GetBody(code);
    }

    [Fact]
    public void SignInRunsTheWholeChainAndHandsOverToTheGarage()
    {
        string output = SceneRun.Output("login", SignIn);

        SceneRun.InOrder(output, "Maintenance off", "Signing in pilot with the sign-in service", "Connecting to PlayerIO with a sign-in token",
            "Logged In!", "EAC Connection Successfull", "EAC Validated", "Got version check response from HOME", "Finished version check",
            "Quality level 3", "User Validated", "Analytics player group 1", "Garages Validated", "SceneManager.LoadScene: Mothership");
        Assert.DoesNotContain("Error!!!", output);
    }

    [Fact]
    public void AClassicAccountSignsInWithItsPasswordAndThenThroughTheSignInService()
    {
        string once = "type Username veteran\ntype Password OldGuard99\nclick LoginButton\nwait 30\n";

        string output = SceneRun.Output("login", once + "restart\n" + once);

        SceneRun.InOrder(output, "Connecting to PlayerIO with a name and password", "Account veteran moved to the sign-in service",
            "SceneManager.LoadScene: Mothership", "Signing in veteran", "Connecting to PlayerIO with a sign-in token", "SceneManager.LoadScene: Mothership");
    }

    [Fact]
    public void TheFormRefusesAnEmptyNameOrPasswordBeforeSigningIn()
    {
        string noName = SceneRun.Output("login", "type Password Sk1es-Open\nclick LoginButton\n");
        string noPassword = SceneRun.Output("login", "type Username pilot\nclick LoginButton\n");

        Assert.Contains("Body [UILabel \"" + Body(ErrorCode2.LOGIN_FAIL_USERNAME) + "\"]", noName);
        Assert.Contains("Body [UILabel \"" + Body(ErrorCode2.LOGIN_FAIL_PASSWORD) + "\"]", noPassword);
        Assert.DoesNotContain("Signing in", noName + noPassword);
    }

    [Fact]
    public void SignInFailuresShowAClosableErrorAndTheFormWorksAgain()
    {
        string wrongPassword = SceneRun.Output("login", "type Username pilot\ntype Password nope\nclick LoginButton\nwait 10\nclick ErrorOkButton\nclick LoginButton\nwait 10\n");
        string unknownUser = SceneRun.Output("login", "type Username nobody\ntype Password nope\nclick LoginButton\nwait 10\n");

        SceneRun.InOrder(wrongPassword, "Error!!! " + Body(ErrorCode2.LOGIN_FAIL_PASSWORD), "> click ErrorOkButton", "Signing in pilot", "Error!!! " + Body(ErrorCode2.LOGIN_FAIL_PASSWORD), "Label [UILabel \"Close\"]");
        SceneRun.InOrder(unknownUser, "Connecting to PlayerIO with a name and password", "Error!!! UnknownUser", "Label [UILabel \"Close\"]");
    }

    [Fact]
    public void AGameVersionMismatchIsFatalAndQuits()
    {
        string output = SceneRun.Output("login", SignIn + "click ErrorOkButton\n", () => Server.GameServer.Store["gameVersion"] = 1001);

        SceneRun.InOrder(output, "Error!!! CheckGameVersionException: " + CheckGameVersionException.CODE_ERROR, "Application.Quit");
        Assert.DoesNotContain("Finished version check", output);
    }

    // Signs in while the server refuses the client's version with a failure reply carrying the reason.
    static string RefusedVersion(string reason)
    {
        var messages = (System.Collections.Generic.Dictionary<string, System.Func<string, PlayerIOClient.Message, PlayerIOClient.Message>>)typeof(Server.GameServer)
            .GetField("_messages", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
        var reply = messages["CheckVersion"];
        messages["CheckVersion"] = (user, m) => PlayerIOClient.Message.Create("CLIENT_VERSION_FAIL", reason);
        try
        {
            return SceneRun.Output("login", SignIn);
        }
        finally
        {
            messages["CheckVersion"] = reply;
        }
    }

    [Fact]
    public void AVersionRefusedByTheServerShowsItsReasonAndQuits()
    {
        string output = RefusedVersion("Client 1000 is older than 1001");

        SceneRun.InOrder(output, "Error!!! CheckGameVersionException: " + CheckGameVersionException.CODE_ERROR + ": Client 1000 is older than 1001", "Label [UILabel \"Quit\"]");
        Assert.DoesNotContain("Finished version check", output);
    }

    [Fact]
    public void AnErrorMarkedAsAGameVersionErrorShowsTheTextAfterTheMarkerOnce()
    {
        string output = RefusedVersion("[Gameversion]Update");

        SceneRun.InOrder(output, "Error!!! CheckGameVersionException", "Body [UILabel \"Update\"]", "Label [UILabel \"Quit\"]");
        Assert.DoesNotContain("Exception Failure In Login.Update", output);
    }

    [Fact]
    public void ARouterTakesATypeAgainAfterItsReplyWasDispatched()
    {
        var router = new ServerMessageRouter(null, null);
        int replies = 0;

        router.RegisterHandlers(new[] { "CheckVersion" }, (sender, m) => replies++);
        router.DispatchMessage(null, PlayerIOClient.Message.Create("CheckVersion"));
        router.RegisterHandlers(new[] { "CheckVersion" }, (sender, m) => replies++);
        router.DispatchMessage(null, PlayerIOClient.Message.Create("CheckVersion"));

        Assert.Equal(2, replies);
    }

    [Fact]
    public void MaintenanceShowsItsDialogStopsTheSignInAndItsButtonQuits()
    {
        string output = SceneRun.Output("login", SignIn + "click QuitButton\n", () => Server.GameServer.Store["maintenance"]["active"] = true);

        Assert.Contains("MaintenanceDialog [MaintenanceDialog]\n  Body [UILabel \"The servers are down for maintenance.\"]", output.Replace("\r", ""));
        Assert.Contains("Error!!! Authentication Failed.", output);
        Assert.DoesNotContain("Signing in", output);
        SceneRun.InOrder(output, "> click QuitButton", "Application.Quit");
    }

    [Fact]
    public void RememberMeKeepsTheNameScrambledForTheNextStartAndForgettingDropsThePassword()
    {
        string remembered = SceneRun.Output("login", SignIn.Replace("click LoginButton", "click RememberMe\nclick LoginButton") + "restart\n");
        Assert.Contains("Username [LoginInput \"pilot\"]", remembered);

        SceneRun.Output("login", "click RememberMe\nclick LoginButton\nwait 30\n", () =>
        {
            UnityEngine.PlayerPrefs.SetString(Local.PlayerPrefs.Username, StringUtil.Encrypt("pilot"));
            UnityEngine.PlayerPrefs.SetString(Local.PlayerPrefs.Token, StringUtil.Encrypt("Sk1es-Open"));
            UnityEngine.PlayerPrefs.SetInt("RememberMe", 1);
        });
        Assert.False(UnityEngine.PlayerPrefs.HasKey(Local.PlayerPrefs.Token));
        Assert.Equal(0, UnityEngine.PlayerPrefs.GetInt("RememberMe"));

        Assert.NotEqual("pilot", StringUtil.Encrypt("pilot"));
        Assert.Equal("pilot", StringUtil.Decrypt(StringUtil.Encrypt("pilot")));
    }

    [Fact]
    public void WithSteamRunningThePanelShowsFromTheStart()
    {
        string panel = SceneRun.Output("login", "steam on\n");

        Assert.Contains("SteamLogin [SteamLogin]", panel);
        Assert.DoesNotContain("LoginPanel [UIPanel]", panel);
    }

    [Fact]
    public void TheSteamPanelFallsBackToTheFormUntilTheSteamAccountIsLinkedThenSignsInWithIt()
    {
        string output = SceneRun.Output("login", "steam on\nrestart\nclick SteamLoginButton\nwait 10\n" + SignIn + "restart\nclick SteamLoginButton\nwait 30\n");

        SceneRun.InOrder(output, "No account linked to Steam account", "> type Username pilot", "Linking Steam account", "SceneManager.LoadScene: Mothership",
            "> click SteamLoginButton", "Connecting to PlayerIO with a sign-in token", "SceneManager.LoadScene: Mothership");
        Assert.DoesNotContain("Error!!!", output);
    }

    [Fact]
    public void RegisterAndRecoverOpenTheirPagesAndNothingElse()
    {
        string output = SceneRun.Output("login", "click RegisterButton\nclick RecoverPasswordButton\n");

        SceneRun.InOrder(output, "Application.OpenURL: http://portal.example/secure/Register", "Application.OpenURL: http://portal.example/secure/RecoverPassword");
    }
}
