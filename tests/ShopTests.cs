using System;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using Mothership;
using UnityEngine;
using Xunit;

// The community robot shop, signed in as pilot: the shop lists (newest first) Railgun Rex, Hover Pup (pilot's own), Strider, Tank Mk2, Scout.
public class ShopTests
{
    const string SignIn = "type Username pilot\ntype Password Sk1es-Open\nclick LoginButton\nwait 30\n";
    const string Shop = SignIn + "click ShopButton\nwait 5\n";
    const string Upload = "click UploadButton\nwait 3\n";

    static JsonNode ShopData => Server.GameServer.Store["shop"];
    static JsonNode Pilot => Server.GameServer.Store["players"]["pilot"];

    // A number as the store file holds one.
    static JsonNode N(long value) => JsonNode.Parse(value.ToString());

    static string Run(string script, Action setup = null) => SceneRun.Output("login", script, setup).Replace("\r", "");

    static string Screen(string output) => output.Substring(output.IndexOf("--- screen ---", StringComparison.Ordinal));

    static string Buy(string button) => "click " + button + "\nclick ShopConfirmButton\nwait 3\nclick ErrorOkButton\n";

    [Fact]
    public void TheShopListsTheStoreRobotsWithTheEarningsAndShowsASelectedOnesDetails()
    {
        string output = Run(Shop + "click PreviewButton#1\nwait 3\n");

        SceneRun.InOrder(output, "Robot shop: Railgun Rex, Hover Pup, Strider, Tank Mk2, Scout\n", "--- screen ---",
            "Earnings [UILabel \"25600 RP from 3 sales and 2 rentals\"]", "Wallet [UILabel \"60000 RP, 500 GC\"]", "Name [UILabel \"Railgun Rex\"]", "Tier [UILabel \"T2\"]",
            "Title [UILabel \"Railgun Rex\"]", "Cpu [UILabel \"420 CPU\"]", "RpCost [UILabel \"40,000\"]", "GcCost [UILabel \"400\"]", "Creator [UILabel \"veteran\"]",
            "StyleRating [RobotShopRating, UILabel \"3.5 / 5\"]", "CombatRating [RobotShopRating, UILabel \"5.0 / 5\"]", "LevelRequired [UILabel \"Unlocks at level 20\"]",
            "Thumbnail [UITexture]", "PreviousButton", "NextButton", "ReportButton");
        Assert.DoesNotContain("FeatureButton", output);
        Assert.DoesNotContain("RemoveSubmissionButton", output);
        Assert.DoesNotContain("RobotShopPopUpLoadingScreen [", output);
    }

    [Fact]
    public void PagesOfAHundredAppendUntilAShortPage()
    {
        // 200 robots: two full pages, then the empty page that a full last page calls for.
        string output = Run(Shop + "click NextPageButton\nwait 5\nclick NextPageButton\nwait 5\n", () =>
        {
            for (int id = 6; id <= 200; id++)
            {
                JsonNode robot = ShopData["items"][0].DeepClone();
                robot["id"] = N(id);
                robot["added"] = N(id);
                ShopData["items"].AsArray().Add(robot);
            }
        });

        string[] pages = output.Split('\n').Where(line => line.StartsWith("Robot shop: ")).ToArray();
        Assert.Equal(new[] { 100, 200, 200 }, pages.Select(page => page.Split(", ").Length));
        Assert.Equal(new[] { true, true, false }, pages.Select(page => page.EndsWith(" (more)")));
        Assert.DoesNotContain("NextPageButton", Screen(output));
    }

    [Fact]
    public void ARobotAskedForThatANewerListingPushesOntoTheNextPageIsTheOneBought()
    {
        // 100 robots fill page 1. Once it shows, Scout (id 1, the oldest) is asked for and a newer robot pushes Scout onto page 2 as well.
        // Nothing in the game raises the shop's robot request yet, so the test raises it.
        Action ask = () =>
        {
            GameObject list = GameObject.Find("CommunityList");
            if (list == null || GameObject.Find("ShopItem") == null || ShopData["items"].AsArray().Count > 100)
            {
                return;
            }
            JsonNode newer = ShopData["items"][4].DeepClone();
            newer["id"] = N(101);
            newer["added"] = N(101);
            ShopData["items"].AsArray().Add(newer);
            object events = typeof(RobotShopCommunityListView).GetProperty("ShopEvents", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(list.GetComponent<RobotShopCommunityListView>());
            var scout = new CommunityShopItem();
            scout.info.id = 1;
            scout.info.creator = "veteran";
            scout.info.thumbnailLink = "1";
            ((Action<CommunityShopItem>)typeof(PlayerEventSource).GetField("_onRobotRequested", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(events))(scout);
        };
        EngineLoop.frameTasks.Add(ask);
        string output;
        try
        {
            output = Run(Shop + "click NextPageButton\nwait 5\n" + Buy("DetailBuyRPButton"), () =>
            {
                for (int id = 6; id <= 100; id++)
                {
                    JsonNode robot = ShopData["items"][1].DeepClone();
                    robot["id"] = N(id);
                    robot["added"] = N(id);
                    ShopData["items"].AsArray().Add(robot);
                }
            });
        }
        finally
        {
            EngineLoop.frameTasks.Remove(ask);
        }

        SceneRun.InOrder(output, "> click NextPageButton", "Robot shop: bought Scout");
    }

    [Fact]
    public void EachFilterChangesTheListTheStoreSendsAndTheFiltersCombine()
    {
        string output = Run(Shop + "type RarityFilter Rare\nwait 3\ntype RarityFilter All\nwait 3\ntype MovementFilter Wheeled\nwait 3\ntype SortFilter COST\nwait 3\n"
            + "type MovementFilter All types\nwait 3\ntype ClassRowFilter Heavy\nwait 3\ntype ClassColumnFilter Support\nwait 3\ntype ClassRowFilter All\nwait 3\n"
            + "type TierFilter T2\nwait 3\ntype TierFilter All\nwait 3\ntype SearchInput pup\\n\nwait 3\ntype SearchFieldFilter CREATOR\nwait 3\n");

        SceneRun.InOrder(output, "Robot shop: Railgun Rex, Hover Pup, Strider, Tank Mk2, Scout\n", "Robot shop: Tank Mk2\n",
            "Robot shop: Railgun Rex, Hover Pup, Strider, Tank Mk2, Scout\n", "Robot shop: Railgun Rex, Scout\n", "Robot shop: Scout, Railgun Rex\n",
            "Robot shop: Hover Pup, Scout, Railgun Rex, Tank Mk2, Strider\n", "Robot shop: Tank Mk2, Strider\n", "Robot shop: Strider\n",
            "Robot shop: Hover Pup, Railgun Rex, Strider\n", "Robot shop: Railgun Rex\n", "Robot shop: Hover Pup, Railgun Rex, Strider\n",
            "Robot shop: Hover Pup\n", "Robot shop: \n");
    }

    [Fact]
    public void OkOnAFailedRequestSendsItAgainAndTheOverlayEndsWithItsAnswer()
    {
        string output = Run(Shop + "type SortFilter Banana\nwait 5\nclick ErrorOkButton\nwait 5\nkey G\nwait 3\n");

        SceneRun.InOrder(output, "> click ErrorOkButton", "Error: NEWROBOTSHOP_LOADITEMDATA: No such filter value", "--- screen ---", "Garage [PanelScreen]");
        Assert.DoesNotContain("RobotShopPopUpLoadingScreen [", output);
    }

    [Fact]
    public void BuyingTakesTheCostFromTheWalletAndFillsAFreeBayUntilNoneIsLeft()
    {
        string output = Run(Shop + Buy("BuyRPButton#5") + Buy("BuyGCButton#1") + "click BuyGCButton#3\nclick ShopConfirmButton\nwait 3\n");

        SceneRun.InOrder(output, "Robot shop: bought Scout", "Robot shop: bought Railgun Rex", "No free bay for Strider", "--- screen ---",
            "Wallet [UILabel \"48000 RP, 100 GC\"]", "Body [UILabel \"No free bay for Strider\"]");
        Assert.Equal(48000, (int)Pilot["wallet"]);
        Assert.Equal(100, (int)Pilot["hardWallet"]);
        Assert.Equal(new[] { "Rover", "Rover with a loose cube", "Gunner", "Scout", "Railgun Rex" }, Pilot["garages"].AsArray().Select(robot => (string)robot["name"]));
        Assert.Equal(4, Pilot["garages"][3]["cubes"].AsArray().Count);
    }

    [Fact]
    public void PricesFollowTheSaleTheOwnGCPriceAndTheTierCapAndTheServerChargesWhatTheShopShows()
    {
        // An old tank whose sale is over; Strider without its own GC price, so for sale for RP at most the top tier's 300000.
        string output = Run(Shop + Buy("BuyRPButton#2") + Buy("BuyRPButton#4") + Buy("BuyGCButton#5") + Buy("BuyRPButton#5") + "click BuyRPButton#1\nwait 2\n", () =>
        {
            JsonNode old = ShopData["items"][1].DeepClone();
            old["id"] = N(6);
            old["added"] = N(6);
            old["name"] = "Old Tank";
            old["saleEnd"] = "2000-01-01";
            ShopData["items"].AsArray().Add(old);
            ShopData["items"][2]["gcCost"] = N(0);
            Pilot["wallet"] = N(1000000);
        });

        SceneRun.InOrder(output, "Robot shop: Old Tank, Railgun Rex, Hover Pup, Strider, Tank Mk2, Scout\n", "Railgun Rex is not for sale for RP",
            "Robot shop: bought Strider", "Not enough GC for Tank Mk2: 720 needed", "Robot shop: bought Tank Mk2", "--- screen ---",
            "Cost [UILabel \"150000 RP, 900 GC\"]", "Cost [UILabel \"300000 RP, 3000 GC\"]", "Cost [UILabel \"120000 RP, 720 GC\"]",
            "NumSCCubes [UILabel \"3 / u_d\"]", "TotalSC [UILabel \"430000\"]", "NumHCCubes [UILabel \"0 / u_d\"]", "TotalHC [UILabel \"500\"]");
        Assert.Equal(580000, (int)Pilot["wallet"]);
    }

    [Fact]
    public void CollectingTheEarningsPaysThemIntoTheWalletAndShowsWhatWasCollected()
    {
        string output = Run(Shop + "click CollectEarningsButton\nwait 3\n");

        SceneRun.InOrder(Screen(output), "Earnings [UILabel \"0 RP from 0 sales and 0 rentals\"]", "Wallet [UILabel \"85600 RP, 500 GC\"]",
            "SalesCount [UILabel \"3\"]", "SalesEarnings [UILabel \"24,000\"]", "RentalCount [UILabel \"2\"]", "RentalEarnings [UILabel \"1,600\"]");
        Assert.Equal(85600, (int)Pilot["wallet"]);
        Assert.Equal("[0,0,0,0]", ShopData["items"][3]["earnings"].ToJsonString());
    }

    [Fact]
    public void AbuseNoticesShowOneAtATimeInTheInfoDialogThenTheGarageComesBack()
    {
        Action notices = () => ShopData["abuse"]["pilot"] = new JsonArray("First notice", "Second notice");
        string second = Screen(Run(SignIn + "click InfoOkButton\nwait 2\n", notices));
        string after = Screen(Run(SignIn + "click InfoOkButton\nwait 2\nclick InfoOkButton\nwait 2\n", notices));

        SceneRun.InOrder(second, "InfoDialog [GenericErrorDialogue]", "Body [UILabel \"Second notice\"]");
        Assert.DoesNotContain("Garage [PanelScreen]", second);
        Assert.Contains("Garage [PanelScreen]", after);
        Assert.DoesNotContain("InfoDialog", after);
        Assert.Empty(ShopData["abuse"]["pilot"].AsArray());
    }

    [Fact]
    public void NoShortcutKeyClosesANoticeSoTheNextShowsAfterItsOk()
    {
        string screen = Screen(Run(SignIn + "key G\nwait 2\nclick InfoOkButton\nwait 2\n", () => ShopData["abuse"]["pilot"] = new JsonArray("First notice", "Second notice")));

        SceneRun.InOrder(screen, "InfoDialog [GenericErrorDialogue]", "Body [UILabel \"Second notice\"]");
    }

    [Fact]
    public void AnAdminFeaturesHidesAndRestoresARobotAndAReportIsRecorded()
    {
        string output = Run(Shop + "click PreviewButton#5\nwait 3\nclick FeatureButton\nwait 5\nclick PreviewButton#1\nwait 3\nclick HideButton\nwait 5\n"
            + "click PreviewButton#5\nwait 3\nclick RestoreButton\nwait 5\nclick PreviewButton#2\nwait 3\ntype ReportInput Copied from mine\nclick ReportButton\nwait 5\n",
            () => Pilot["chat"]["developer"] = "true");

        SceneRun.InOrder(output, "> click FeatureButton", "Robot shop: Scout, Railgun Rex, Hover Pup, Strider, Tank Mk2\n",
            "> click HideButton", "Robot shop: Railgun Rex, Hover Pup, Strider, Tank Mk2, Scout\n", "> click RestoreButton", "Robot shop: Scout, Railgun Rex");
        Assert.Equal("[{\"id\":5,\"by\":\"pilot\",\"message\":\"Copied from mine\"}]", ShopData["reports"].ToJsonString());
        Assert.DoesNotContain("RobotDetails", Screen(output));
    }

    [Fact]
    public void AReportOnAnotherRobotStartsWithAnEmptyText()
    {
        Run(Shop + "click PreviewButton#1\nwait 3\ntype ReportInput Copied\nclick ReportButton\nwait 5\nclick PreviewButton#3\nwait 3\nclick ReportButton\nwait 5\n");

        Assert.Equal("Copied/", ShopData["reports"][0]["message"] + "/" + ShopData["reports"][1]["message"]);
    }

    [Fact]
    public void AnUploadPutsTheCurrentRobotInTheShopForItsFee()
    {
        string output = Run(SignIn + Upload + "type SubmissionName Rover Mk1\ntype SubmissionDescription Six wheels\nclick SubmitRobotButton\nwait 5\nclick ShopButton\nwait 5\n");

        SceneRun.InOrder(output, "Robot shop: Rover Mk1, Railgun Rex", "Wallet [UILabel \"59751 RP, 500 GC\"]");
        JsonNode robot = ShopData["items"][5];
        Assert.Equal("pilot/Six wheels/1680/273", robot["creator"] + "/" + robot["description"] + "/" + robot["rpCost"] + "/" + robot["gcFullCost"]);
        Assert.Equal(32 * 32 * 4, Convert.FromBase64String((string)robot["thumbnail"]).Length);
    }

    [Fact]
    public void AnEmptyNameAShortWalletABlockedAccountAndAMegaRobotEachStopTheUpload()
    {
        string empty = Screen(Run(SignIn + Upload + "click SubmitRobotButton\nwait 3\n"));
        string poor = Screen(Run(SignIn + Upload + "type SubmissionName Rover Mk1\nclick SubmitRobotButton\nwait 3\n", () => Pilot["wallet"] = N(248)));
        string blocked = Screen(Run(SignIn + Upload, () => Pilot["uploadStatus"] = "Blocked"));
        string mega = Screen(Run(SignIn + Upload, () => Pilot["garages"][0]["mega"] = true));

        SceneRun.InOrder(empty, "GenericErrorDialogue", "Title [UILabel \"28961730\"]", "Body [UILabel \"28959933\"]");
        SceneRun.InOrder(poor, "RobotSubmission [RobotSubmissionView]", "UploadCost [UILabel \"249 RP\"]");
        Assert.Equal(5, ShopData["items"].AsArray().Count);
        Assert.Contains("UploadError [UILabel \"28959814\"]", blocked);
        Assert.Contains("UploadError [UILabel \"28960727\"]", mega);
    }

    [Fact]
    public void TheSubmissionCountStopsUploadsAtTheLimitAndAReportAtZeroLeavesItAtZero()
    {
        // pilot has one robot in the shop and may have one; taking it out and then reporting another each count one down.
        string full = Screen(Run(SignIn + Upload, () => ShopData["submissionLimit"] = N(1)));
        string output = Run(SignIn + "click ShopButton\nwait 5\nclick PreviewButton#2\nwait 3\nclick RemoveSubmissionButton\nwait 5\n"
            + "click PreviewButton#1\nwait 3\nclick ReportButton\nwait 5\nkey G\nwait 3\n" + Upload, () => ShopData["submissionLimit"] = N(1));

        SceneRun.InOrder(output, "> click ShopButton", "Robot shop: Railgun Rex, Strider, Tank Mk2, Scout\n", "--- screen ---",
            "UploadError [UILabel \"\"]", "RobotSubmission [RobotSubmissionView]", "Robot [UILabel \"Rover\"]", "Value [UILabel \"1680 RP, 273 GC\"]",
            "UploadCost [UILabel \"249 RP\"]", "Premium [UILabel \"Premium\"]");
        Assert.Contains("UploadError [UILabel \"28960753\"]", full);
        Assert.DoesNotContain("RobotSubmission", full);
    }
}
