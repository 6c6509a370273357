using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Mothership;
using Svelto.DataStructures;
using Svelto.ServiceLayer;
using UnityEngine;
using Xunit;

public class GarageTests
{
    const string SignIn = "type Username pilot\ntype Password Sk1es-Open\nclick LoginButton\nwait 30\n";
    // In build mode: copy the colour of the top cube (2) under the crosshair, take the paint tool, aim at the corner cube (1, 0, 0) and paint it.
    const string CopyAndPaint = "key C\nkey Alpha2\naxis Mouse X -1 25\naxis Mouse Y -1 3\nwait 1\nkey Mouse0\nwait 3\n";
    const string Paint = "key B\nwait 2\n" + CopyAndPaint;

    static JsonNode Pilot
    {
        get { return Server.GameServer.Store["players"]["pilot"]; }
    }

    // A new start of the program: the client keeps nothing from the runs before.
    static void FreshClient()
    {
        FirstBattleFlag.garageData.Clear();
        FirstBattleFlag.opponentGarageData.Clear();
        FirstBattleFlag.CachedSlotLimit = null;
        FirstBattleFlag.tierRatings = null;
        FirstBattleFlag.isFirstBattle = null;
    }

    static string Garage(string script)
    {
        string output = SceneRun.Output("login", SignIn + script, FreshClient).Replace("\r", "");
        return output.Substring(output.IndexOf("--- screen ---", StringComparison.Ordinal));
    }

    // Signed in as pilot outside any scene, as the requests below need.
    static void SignedIn()
    {
        Server.GameServer.Reset();
        FreshClient();
        ConfigInitializer.Initialize();
        Dictionary<string, object> response;
        Server.GameServer.SignIn("pilot", "Sk1es-Open", out response);
        var connect = (Dictionary<string, object>)response["PlayerIOConnect"];
        ConnectionManager.GetInstance().AuthenticateWithToken((string)connect["type"], (string)connect["token"], client => { }, error => { });
        Frames();
    }

    static void Frames()
    {
        for (int i = 0; i < 5; i++)
        {
            EngineLoop.Frame();
        }
    }

    // Runs a request and answers what it gave: its result, or the failure's text.
    static object Answer<T>(IAnswerOnComplete<T> request)
    {
        object result = "no answer";
        request.SetAnswer(new ServiceAnswer<T>(value => result = value, failure => result = failure.errorBody)).Execute();
        Frames();
        return result;
    }

    static machineData Load(uint machineId, bool isEnemy)
    {
        var request = new LoadMachineRequest();
        request.Inject(new MachineCreationData(machineId, isEnemy));
        return (machineData)Answer(request);
    }

    static byte[] Colours(MachineModel model)
    {
        return model.GetMachineMap().GetCubes().Select(cube => cube.paletteIndex).ToArray();
    }

    [Fact]
    public void TheGarageListsTheBaysWithThumbnailsAndSelectingOneMakesItCurrent()
    {
        string screen = Garage("click GarageSlot(Clone)#2\nwait 3\n");

        Assert.Equal(1, (int)Pilot["currentGarage"]);
        SceneRun.InOrder(screen, "GarageSlot(Clone) [GarageSlot]", "Name [UILabel \"Rover\"]", "Cubes [UILabel \"14\"]", "Rating [UILabel \"8,500\"]", "Thumbnail [UITexture]",
            "GarageSlot(Clone) [GarageSlot]", "Name [UILabel \"Rover with a loose cube\"]", "Cubes [UILabel \"15\"]", "Current", "Thumbnail [UITexture]");
        Assert.Equal(1, screen.Split("Current").Length - 1);
    }

    [Fact]
    public void RenamingSavesTheTypedNameAndAnEmptyNameKeepsTheOldOne()
    {
        string screen = Garage("type RobotNameInput Scout\nclick Garage\nwait 3\ntype RobotNameInput\nclick Garage\nwait 3\n");

        Assert.Equal("Scout", (string)Pilot["garages"][0]["name"]);
        SceneRun.InOrder(screen, "RobotNameInput [UIInputWithFocusEvents \"Scout\", UIEventListener]", "Name [UILabel \"Scout\"]", "GarageSlot(Clone) [GarageSlot]", "Name [UILabel \"Scout\"]");
    }

    [Fact]
    public void ABayIsBoughtWithTheWalletAndRefusedWhenTheWalletIsShort()
    {
        string screen = Garage("click AddBayButton\nclick CancelButton\nclick AddBayButton\nclick ConfirmButton\nwait 3\nclick AddBayButton\nclick ConfirmButton\nwait 3\n");

        Assert.Equal(10000, (int)Pilot["wallet"]);
        Assert.Equal(4, Pilot["garages"].AsArray().Count);
        Assert.Equal(202, (int)Pilot["garages"][3]["machineId"]);
        Assert.Contains("NotEnoughMoneyDialog [UIPanel]", screen);
        Assert.DoesNotContain("ConfirmDialog", screen);
        SceneRun.InOrder(screen, "Name [UILabel \"Rover\"]", "Name [UILabel \"Rover with a loose cube\"]", "Name [UILabel \"New robot\"]", "Cubes [UILabel \"1\"]");
    }

    [Fact]
    public void TheBayRowKeepsItsPlaceAfterAPurchase()
    {
        string screen = Garage("click AddBayButton\nclick ConfirmButton\nwait 3\nclick RightArrow\nwait 3\n");

        SceneRun.InOrder(screen, "GarageSlot(Clone) [GarageSlot]\n        Name [UILabel \"Rover with a loose cube\"]", "Name [UILabel \"Gunner\"]", "Name [UILabel \"New robot\"]");
        Assert.DoesNotContain("Name [UILabel \"Rover\"]\n        Cubes", screen);
    }

    [Fact]
    public void SelectingAMegabotLocksBothModesWithTheirReasonsAndTheirClicksDoNothing()
    {
        string output = SceneRun.Output("login", "store players.pilot.garages.1.mega true\n" + SignIn + "click GarageSlot(Clone)#2\nwait 3\nclick RankedButton\nclick ClassicButton\nwait 3\n", FreshClient);

        Assert.DoesNotContain("Game mode chosen", output);
        SceneRun.InOrder(output, "--- screen ---", "RankedLock", "Reason [UILabel \"BUTTON.BATTLE_MULTI_RANKED.DISABLED.MEGABOT\"]",
            "ClassicLock", "Reason [UILabel \"BUTTON.BATTLE_SINGLE.DISABLED.MEGABOT\"]");
    }

    [Fact]
    public void TheLocksShowWhenTheGarageComesBackFromANotice()
    {
        string screen = Garage("store players.pilot.garages.0.mega true\nstore shop.abuse.pilot [\"first\"]\nclick InfoOkButton\nwait 3\n");

        SceneRun.InOrder(screen, "RankedLock", "Reason [UILabel \"BUTTON.BATTLE_MULTI_RANKED.DISABLED.MEGABOT\"]", "ClassicLock", "Reason [UILabel \"BUTTON.BATTLE_SINGLE.DISABLED.MEGABOT\"]");
    }

    [Fact]
    public void TheShopShortcutOpensTheRobotShop()
    {
        string screen = Garage("click ShopButton\nwait 2\n");

        Assert.Contains("\n  RobotShop [PanelScreen]", screen);
        Assert.DoesNotContain("\n  Garage [", screen);
    }

    [Fact]
    public void BuildModeSwitchesToolsTogglesTheMirrorAndPaintsACubeInTheCopiedColour()
    {
        string output = SceneRun.Output("login", SignIn + "key B\nwait 2\nkey Mouse0\nwait 2\nkey M\nkey RightArrow\nkey LeftArrow\n" + CopyAndPaint, FreshClient);

        SceneRun.InOrder(output, "Build mode: robot 101 built, 14 cubes in 1 palette meshes", "> key M", "Fabric event: Audio/UIButtonSelect", "> key RightArrow", "Fabric event: Audio/UIButtonHover",
            "> key C", "Fabric event: Audio/BUILD_KubeCopy", "> key Mouse0", "Build mode: cube (1.0, 0.0, 0.0) painted in colour 2", "--- screen ---", "Selection [CubeSelection, MeshRenderer]", "CubesLeft [UILabel \"120\"]");
        // The build tool fires no paint.
        Assert.DoesNotContain("painted", output.Substring(0, output.IndexOf("> key Alpha2", StringComparison.Ordinal)));
    }

    [Fact]
    public void TheSavedNameBayAndColoursComeBackFromTheStoreInASecondRun()
    {
        SceneRun.Output("login", SignIn + "click GarageSlot(Clone)#2\nwait 3\ntype RobotNameInput Scout\nclick Garage\nwait 3\n" + Paint, FreshClient);
        string saved = Pilot.ToJsonString();
        string second = SceneRun.Output("login", SignIn, () =>
        {
            FreshClient();
            Server.GameServer.Store["players"]["pilot"] = JsonNode.Parse(saved);
        });

        Assert.Equal(2, (int)Pilot["garages"][1]["cubes"][0][5]);
        SceneRun.InOrder(second, "scene mothership", "Build mode: robot 102 built, 14 cubes in 1 palette meshes, colours 2 0 0 0 1 0 0 0 0 2 3 3 3 3 2",
            "--- screen ---", "Name [UILabel \"Rover\"]", "Name [UILabel \"Scout\"]", "Current");
    }

    [Fact]
    public void PaletteMeshesMergeTheCubesPerMaterialMarkJoinedFacesAndRebuildAfterAPaint()
    {
        var palette = new ColorPaletteData(new byte[] { 3, 0, 0, 0, 10, 10, 10, 1, 1, 1, 0, 0, 0, 0, 20, 20, 20, 2, 2, 2, 0, 0, 0, 0, 200, 0, 0, 3, 3, 3, 0, 0, 0, 0 });
        var catalog = new CubeCatalog();
        var root = new GameObject("Robot");
        var machineSet = new PlayerMachineSet();
        var cubes = new FasterList<BuffEntity>();
        var layout = new List<ScaleTable>
        {
            new ScaleTable { typeId = 1, gridLocation = new Byte3(0, 0, 0), paletteIndex = 0 },
            new ScaleTable { typeId = 1, gridLocation = new Byte3(1, 0, 0), paletteIndex = 2 }
        };
        new MachineBuilder(new CubeFactory(root.transform, catalog, new Svelto.Context.GameObjectFactory()), catalog, catalog, new Dictionary<CubeTypeID, GameObject>(), new GraphContext())
            .BuildMachine(new MachineMap(layout), machineSet, new MachineInfo(), cubes, TargetType.BUILD);
        var parts = new FasterList<PaletteMeshCube>();
        for (int i = 0; i < cubes.Count; i++)
        {
            parts.Add(new PaletteMeshCube(machineSet.GetMount(cubes[i].AnchorPoint).GetCubeObject().transform, cubes[i]));
        }

        GameObject combined = PaletteMeshBuilder.BuildChunkObject(palette, root.transform, parts, TargetType.BUILD);
        Mesh mesh = combined.GetComponentsInChildren<MeshFilter>(true).Single().sharedMesh;
        ChunkMeshUpdater updater = root.GetComponent<ChunkMeshUpdater>();
        PaletteMeshBuilder.ChunkTextureSet textures = updater.chunkTextures.Values.Single();
        PaletteMeshBuilder.MeshInstance left = updater.chunkFaces[new Byte3(0, 0, 0).GetHashCode()].Single();
        PaletteMeshBuilder.MeshInstance right = updater.chunkFaces[new Byte3(1, 0, 0).GetHashCode()].Single();

        Assert.Equal(48, mesh.vertexCount);
        Assert.Equal(1, mesh.subMeshCount);
        Assert.Equal(72, mesh.GetTriangles(0).Length);
        Assert.Equal(new Vector3(-0.5f, -0.5f, -0.5f), mesh.vertices.Aggregate(Vector3.Min));
        Assert.Equal(new Vector3(1.5f, 0.5f, 0.5f), mesh.vertices.Aggregate(Vector3.Max));
        // Each cube's vertices point at its palette entry's texels: 2 x index + 0.5 of 64; the palette row holds the entry's colours there.
        Assert.Equal((Color32)new Color(0.5f / 64f, 1.5f / 64f, 6.5f / 64f, 0f), mesh.colors32[left.VertexOffset]);
        Assert.Equal((Color32)new Color(4.5f / 64f, 5.5f / 64f, 6.5f / 64f, 0f), mesh.colors32[right.VertexOffset]);
        Assert.Equal(new Color32(200, 0, 0, 255), textures.materials[4]);
        // The faces where the cubes touch are masked, no other; both cubes are whole.
        Assert.Equal(new[] { left.ColorOffset + (int)CubeFace.Right, right.ColorOffset + (int)CubeFace.Left }.OrderBy(i => i),
            Enumerable.Range(0, textures.paletteColors.Length).Where(i => textures.paletteColors[i].a == 255));
        Assert.Equal(255, textures.instanceColors[right.ColorOffset / 7].a);
        Assert.True(machineSet.GetMount(new Byte3(1, 0, 0)).GetCubeObject().GetComponentInChildren<MeshRenderer>().enabled == false);

        cubes[1].usedIndex = 1;
        UnityEngine.Object.DestroyImmediate(combined.GetComponentsInChildren<MeshFilter>(true)[0].gameObject);
        PaletteMeshBuilder.ClearCaches();
        PaletteMeshBuilder.RebuildChunkMesh(palette, combined, updater, parts, TargetType.BUILD);
        Mesh rebuilt = combined.GetComponentsInChildren<MeshFilter>(true).Single().sharedMesh;
        right = updater.chunkFaces[new Byte3(1, 0, 0).GetHashCode()].Single();
        Assert.Equal((Color32)new Color(2.5f / 64f, 3.5f / 64f, 6.5f / 64f, 0f), rebuilt.colors32[right.VertexOffset]);
        EngineLoop.Unload(true);
    }

    [Fact]
    public void OwnAndOpponentRobotsAreCachedApartAndASavedColourMapReachesTheOwnCache()
    {
        SignedIn();
        Assert.Equal(0, Load(101, false).mmod.GetMachineMap().GetCubes().First().paletteIndex);
        Pilot["garages"][0]["cubes"][0][5] = JsonNode.Parse("4");
        Assert.Equal(0, Colours(Load(101, false).mmod)[0]);
        Assert.Equal(new byte[] { 1, 1, 3 }, Colours(Load(201, true).mmod));
        Assert.False(FirstBattleFlag.garageData.ContainsKey(201));
        var missing = new LoadMachineRequest();
        missing.Inject(new MachineCreationData(999, false));
        Assert.Equal("No robot 999", Answer(missing));

        byte[] colours = Enumerable.Repeat((byte)5, 14).ToArray();
        var save = new SaveMachineColorRequest();
        save.Inject(new MachineColorData(101, colours));
        bool saved = false;
        save.SetAnswer(new ServiceAnswer(() => saved = true, null));
        save.Execute();
        Frames();

        Assert.True(saved && save.isDone);
        Assert.Equal(colours, Colours(Load(101, false).mmod));
        Assert.Equal(5, (int)Pilot["garages"][0]["cubes"][13][5]);
        Assert.False(FirstBattleFlag.opponentGarageData.ContainsKey(101));

        string failure = null;
        save = new SaveMachineColorRequest();
        save.Inject(new MachineColorData(201, colours));
        save.SetAnswer(new ServiceAnswer(() => failure = "saved", f => failure = f.errorBody));
        save.Execute();
        Frames();
        Assert.Equal("No robot 201 in the garage", failure);
    }

    [Fact]
    public void SlotLimitTierDataAndTheFirstBattleFlagAreAskedOnceThenAnsweredFromTheCache()
    {
        SignedIn();
        Server.GameServer.Store["tiers"] = JsonNode.Parse("{ \"10\": { \"0\": 2000000, \"c\": \"T10\" }, \"9\": { \"0\": 900000, \"c\": \"T9\", \"b\": 9 }, \"1\": { \"0\": 1000, \"c\": \"T1\", \"b\": 1 } }");
        Assert.Equal(5u, Answer(new LoadGarageSlotLimitRequest()));
        var tiers = (CubeDataSet)Answer(new LoadTierDataRequest());
        Assert.True(Answer(new GetIsFirstBattleRequest()) is FirstBattleResult first && first.isFirstBattle);

        Pilot["garageSlotLimit"] = 9;
        Pilot["firstBattle"] = false;
        Server.GameServer.Store["tiers"] = new JsonObject();
        var request = new GetIsFirstBattleRequest();
        Assert.Equal(5u, Answer(new LoadGarageSlotLimitRequest()));
        Assert.Same(tiers.tierNames, ((CubeDataSet)Answer(new LoadTierDataRequest())).tierNames);
        Assert.True(((FirstBattleResult)Answer(request)).isFirstBattle);
        request.ResetFirstBattleFlag();

        Assert.False(((FirstBattleResult)Answer(request)).isFirstBattle);
        Assert.Equal(new[] { "T1", "T9", "T10" }, tiers.tierNames);
        Assert.Equal(new uint[] { 1, 9, 0 }, tiers.tierExtras);
        Assert.Equal(new uint[] { 0, 0, 0 }, tiers.tierCosts);
    }

    [Fact]
    public void AThumbnailVersionIsKeptForTheOwnRobotsOnly()
    {
        SignedIn();
        var own = new UpdateThumbnailVersionRequest();
        own.Inject(new ThumbnailVersionData(new UniqueSlotIdentifier(0, 102), 7));
        var other = new UpdateThumbnailVersionRequest();
        other.Inject(new ThumbnailVersionData(new UniqueSlotIdentifier(0, 201), 7));

        Assert.IsType<ThumbnailVersionResult>(Answer(own));
        Assert.Equal(7, (int)Pilot["garages"][1]["thumbnailVersion"]);
        Assert.Equal(Localizer<LocalizedKey>.GetInstance().GetBody(ErrorCode2.UPDATE_THUMBNAILVERSION), Answer(other));
    }

    [Fact]
    public void HighlightsTintRedOrBlueReusingTheirCopiesAndThePreviewTurnsRedWhileInvalid()
    {
        var target = new GameObject("Outline");
        var original = new Material(Shader.Find("Hologram Outline"));
        original.SetColor("_Color", Color.white);
        MeshRenderer outline = target.AddComponent<MeshRenderer>();
        outline.sharedMaterial = original;
        var highlighter = new SelectionHighlighter();

        highlighter.SetHighlight(true, target);
        Material red = outline.sharedMaterial;
        highlighter.SetHighlight(false, target);
        Assert.Equal(new Color(0f, 0.431f, 1f, 0.274f), outline.sharedMaterial.GetColor("_Color"));
        highlighter.SetHighlight(true, target);
        Assert.Same(red, outline.sharedMaterial);
        Assert.Equal(new Color(1f, 0f, 0f, 0.274f), red.GetColor("_Color"));
        Assert.Equal(Color.white, original.GetColor("_Color"));

        EngineLoop.Load(() => new GameObject("Preview").AddComponent<MeshRenderer>().sharedMaterial = original);
        MeshRenderer preview = GameObject.Find("Preview").GetComponent<MeshRenderer>();
        CubeColorUpdater updater = preview.gameObject.AddComponent<CubeColorUpdater>();
        var paint = new PaletteColor(Color.green, Color.gray, Color.black, false);
        updater.SetColor(paint);
        Assert.Equal(Color.green, preview.sharedMaterial.GetColor("_Color"));
        updater.isValid = false;
        Assert.Equal(Color.red, preview.sharedMaterial.GetColor("_Color"));
        updater.isValid = true;
        Assert.Equal(Color.green, preview.sharedMaterial.GetColor("_Color"));
        EngineLoop.Unload(true);
    }
}
