using System;
using UnityEngine;
using Xunit;

public class MothershipTests
{
    const string SignIn = "type Username pilot\ntype Password Sk1es-Open\nclick LoginButton\nwait 30\n";

    // The end-of-run screen of a garage run.
    static string Screen(string script, string scene = "mothership")
    {
        string output = SceneRun.Output(scene, script).Replace("\r", "");
        return output.Substring(output.IndexOf("--- screen ---", StringComparison.Ordinal));
    }

    static void Shows(string screen, params string[] objects)
    {
        foreach (string name in new[] { "Garage", "BuildMode", "BattleCountdown", "PracticeMode", "PauseMenu", "Social", "TopBar" })
        {
            bool expected = Array.IndexOf(objects, name) >= 0;
            Assert.True(expected == screen.Contains("\n  " + name + " ["), (expected ? "missing: " : "not expected: ") + name + "\n" + screen);
        }
        Assert.True(Array.IndexOf(objects, "blur") >= 0 == screen.Contains("InterfaceBlurEffect"), "blur\n" + screen);
    }

    [Fact]
    public void TheSignInLandsInTheGarageWithItsDefaultScreenAndTopBar()
    {
        Cursor.lockState = CursorLockMode.Locked;
        string output = SceneRun.Output("login", SignIn);

        SceneRun.InOrder(output, "SceneManager.LoadScene: Mothership", "scene mothership", "Fabric event: Audio/UIMenuOpen", "--- screen ---", "Mothership [EditorContext]");
        Shows(output.Replace("\r", "").Substring(output.Replace("\r", "").IndexOf("--- screen ---")), "Garage", "TopBar");
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
    }

    [Fact]
    public void TheModeButtonsChooseTheModeAndOpenTheCountdownAndPracticeTheirScreen()
    {
        string ranked = SceneRun.Output("mothership", "click RankedButton\n");
        string classic = SceneRun.Output("mothership", "click ClassicButton\nkey Tab\nclick PracticeButton\n");

        SceneRun.InOrder(ranked, "Game mode chosen: Ranked", "--- screen ---", "  BattleCountdown [BattleCountdownScreen]");
        SceneRun.InOrder(classic, "Game mode chosen: ClassicMode", "> key Tab", "> click PracticeButton", "--- screen ---", "  PracticeMode [PanelScreen]");
        Assert.DoesNotContain("Game mode chosen", classic.Substring(classic.IndexOf("> key Tab")));
    }

    [Fact]
    public void TabWithThePaintToolOpensTheColourSelectorAndTabAgainClosesIt()
    {
        string open = Screen("key B\nkey Alpha2\nkey Tab\n");
        string closed = Screen("key B\nkey Alpha2\nkey Tab\nkey Tab\n");

        Assert.Contains("\n  PaintColorSelector [PanelScreen]", open);
        Assert.DoesNotContain("\n  BuildMode [", open);
        Assert.Contains("\n  BuildMode [PanelScreen]", closed);
        Assert.DoesNotContain("PaintColorSelector [", closed);
    }

    [Fact]
    public void ScreensOpenOneAtATimeAndTheirShortcutModesDecideWhichKeysCount()
    {
        // Toggling social over the garage, and back.
        Shows(Screen("key F\n"), "Social", "TopBar", "blur");
        Shows(Screen("key F\nkey F\n"), "Garage", "TopBar");
        // All shortcuts: the open screen's own key brings the pause menu, which hides the top bar.
        Shows(Screen("key G\n"), "PauseMenu", "blur");
        // Only-escape: the pause menu's key closes it again.
        Shows(Screen("key Escape\nkey Escape\n"), "Garage", "TopBar");
        // GUI without switching: the countdown stays on its own key, the pause menu replaces it.
        Shows(Screen("click RankedButton\nkey Return\n"), "BattleCountdown", "TopBar", "blur");
        Shows(Screen("click RankedButton\nkey Escape\n"), "PauseMenu", "blur");
        // None closes everything and brings back the restorable screen, build mode locking the cursor.
        Shows(Screen("key B\nkey F\nkey Tab\n"), "BuildMode", "TopBar");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void TheCursorIsFreeOnlyInFreeModeAndAModalScreenOpensWithoutTheRestorableScreen()
    {
        var cursor = new CursorModeService();
        var screens = new GuiScreenManager { CursorMode = cursor, Hud = new BlurEffectToggle() };
        Assert.False(screens.IsCursorFree());
        cursor.PushFreeMode();
        Assert.True(screens.IsCursorFree());

        // As in a battle, where the garage is not registered: a modal screen still opens.
        PanelScreen stats = new GameObject("Stats").AddComponent<PanelScreen>();
        stats.screen = GuiScreens.BattleStatsScreen;
        stats.modal = true;
        stats.gameObject.SetActive(false);
        screens.RegisterScreens(new DialogueScreenBase[] { stats });
        screens.ApplyInput(GuiScreens.BattleStatsScreen, GuiInputType.Show);
        Assert.Equal(GuiScreens.BattleStatsScreen, screens.GetCurrentScreen());
    }

    [Fact]
    public void ARedeemedCodeIsRefusedInTheErrorWindowAndAnEmptyOneToo()
    {
        string output = SceneRun.Output("login", SignIn + "click RedeemCodeButton\ntype CodeInput ABCD-1234\nclick SubmitCodeButton\nwait 5\n"
            + "click ErrorOkButton\nclick RedeemCodeButton\nclick SubmitCodeButton\nwait 5\n");

        SceneRun.InOrder(output, "Analytics label reset", "> click SubmitCodeButton", "Error: APPLY_SERIAL_KEY: The serial key \"ABCD-1234\" is not valid",
            "> click ErrorOkButton", "> click RedeemCodeButton", "Analytics label reset", "Error: APPLY_SERIAL_KEY: The serial key \"\" is not valid",
            "--- screen ---", "GenericErrorDialogue [GenericErrorDialogue]", "Title [UILabel \"" + Localizer<LocalizedKey>.GetInstance().GetTitle(ErrorCode2.APPLY_SERIAL_KEY) + "\"]",
            "Body [UILabel \"The serial key \"\" is not valid\"]");
        Assert.DoesNotContain("ConfirmPanel", output);
    }

    [Fact]
    public void TheFirstVictoryBannerShowsInBuildModeAndTurnsMegaOnceALevelIsReached()
    {
        string pilot = Screen(SignIn + "key B\n", "login");
        string veteran = Screen(SignIn.Replace("pilot", "veteran").Replace("Sk1es-Open", "OldGuard99") + "key B\n", "login");
        string garage = Screen(SignIn + "key B\nkey G\n", "login");

        Assert.Contains("  MegaFirstVictoryBonus [FirstVictoryBonusView]", pilot);
        Assert.DoesNotContain("  FirstVictoryBonus [", pilot);
        Assert.Contains("  FirstVictoryBonus [FirstVictoryBonusView]", veteran);
        Assert.DoesNotContain("Mega", veteran);
        Assert.DoesNotContain("FirstVictoryBonus", garage);
    }
}
