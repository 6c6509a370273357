using System;
using System.Text;
using Xunit;

public class LobbyTests
{
    const string SignIn = "type Username pilot\ntype Password Sk1es-Open\nclick LoginButton\nwait 30\n";
    const string NoMatch = "store lobby.matchAfter null\n";

    static string Run(string script)
    {
        return SceneRun.Output("login", SignIn + script).Replace("\r", "");
    }

    [Fact]
    public void AClassicBattleIsQueuedThenTheMatchHandsItsDataToTheBattleScene()
    {
        string output = Run("click ClassicButton\nwait 300\n");

        SceneRun.InOrder(output, "Lobby status: RegistrationRequestSent", "Lobby: pilot queued for ClassicMode", "Lobby status: Registered",
            "Lobby queue: 1 of 4 players queued, about 2 s", "Lobby: match found for pilot, Bot 1, Bot 2, Bot 3",
            "Analytics match entered, in a platoon: True", "Entering the ClassicMode match on battle, loading scene Battle", "scene battle",
            "Game server: pilot joined the ClassicMode room");
        Assert.DoesNotContain("Exception", output);
        Assert.Equal(GameModeType.ClassicMode, GameModeProvider.GetGameModeType());
        Assert.Equal("pilot,Bot 1,Bot 2,Bot 3", Encoding.UTF8.GetString(SessionStorage.payload));
        Assert.Equal(15u, SessionStorage.mask);
        Assert.Equal("pilot-match", SessionStorage.matchId);
        Assert.Equal("Proving Grounds", SessionStorage.matchProperties["map"]);
        Assert.True(SessionStorage.matchProperties.ContainsKey(StringDecoder.GetString(28840229)));
        Assert.Equal("placeholder weapon data", Encoding.UTF8.GetString(SessionStorage.bundles["WEAPONS"].Data));
        Assert.Equal(3, SessionStorage.bundles["WEAPONS"].Version);
    }

    [Fact]
    public void LeavingTheQueueDeregistersEvenWhileTheRegistrationIsPendingAndABlockedPlayerStopsTheSession()
    {
        // Queued, pending (the lobby's confirmation has not arrived), still connecting, blocked, and blocked then dropped: each
        // leaves, and no match follows.
        foreach (string script in new[] { "wait 10\n", "wait 1\n", "", "wait 10\nlobby block 5\n", "wait 10\nlobby block 30\nwait 5\nlobby drop\nwait 5\n" })
        {
            string output = Run("click ClassicButton\n" + script + "click LeaveQueueButton\nwait 300\n");

            SceneRun.InOrder(output, "> click LeaveQueueButton", "Lobby: pilot left", "--- screen ---", "  Garage [PanelScreen]");
            SceneRun.InOrder(output, "> click LeaveQueueButton", "Lobby status: Idle");
            Assert.DoesNotContain("match found", output);
            Assert.DoesNotContain("AFKWarning", output);
        }
    }

    [Fact]
    public void AnAfkBlockWarnsTheFirstTimeOnlyAndADroppedConnectionReconnectsAndRegistersAgain()
    {
        string output = Run(NoMatch + "click ClassicButton\nwait 10\nlobby block 2\nwait 110\nclick ErrorOkButton\nwait 10\nlobby drop\nwait 70\nlobby block 1\nwait 60\n");

        SceneRun.InOrder(output, "> lobby block 2", "Lobby status: WaitingForBlockTimeCompletionDueToAFK", "Lobby status: ShowingAFKWarning",
            "> click ErrorOkButton", "Lobby: pilot queued for ClassicMode", "Lobby status: Registered",
            "> lobby drop", "28840410The lobby closed the connection", "28840442", "Lobby: pilot queued for ClassicMode", "Lobby status: Registered",
            "> lobby block 1", "Lobby status: WaitingForBlockTimeCompletionDueToAFK", "Lobby: pilot queued for ClassicMode", "Lobby status: Registered");
        Assert.DoesNotContain("AFKWarning", output.Substring(output.IndexOf("> lobby block 1", StringComparison.Ordinal)));
    }

    [Fact]
    public void ARegistrationTheLobbyRefusesShowsItsReasonAndALobbyOfAnotherVersionIsLeft()
    {
        string refused = Run("store lobby.minLevels.Ranked 20\nclick RankedButton\nwait 10\n");
        string otherVersion = Run("store lobby.version 999\nclick RankedButton\nwait 10\n");

        SceneRun.InOrder(refused, "> click RankedButton", "Lobby status: Idle", "--- screen ---", "GenericErrorDialogue [GenericErrorDialogue]", "Body [UILabel \"28840794\"]");
        Assert.DoesNotContain("Lobby: pilot queued", refused);
        SceneRun.InOrder(otherVersion, "> click RankedButton", "28838927", "28840258", "--- screen ---", "LobbyStatus [UILabel \"RegistrationRequestSent\"]");
        Assert.DoesNotContain("Lobby: pilot queued", otherVersion);
    }
}
