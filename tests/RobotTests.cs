using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RobotTests
{
    const string Arrived = "wait 80\n";

    // Builds a layout ([type, x, y, z, rotation] a cube) through the spawn service, as the match's loader does.
    static SpawnedMachine Spawn(params int[][] cubes)
    {
        var stream = new MemoryStream();
        using (var writer = new BinaryWriter(stream))
        {
            writer.Write(cubes.Length);
            foreach (int[] cube in cubes)
            {
                writer.Write((uint)cube[0]);
                writer.Write(new[] { (byte)cube[1], (byte)cube[2], (byte)cube[3], (byte)cube[4], (byte)0 });
            }
        }
        var container = new Svelto.IoC.Container();
        var catalog = new CubeCatalog();
        container.Bind<ICubeCatalog>().AsSingle(catalog);
        container.Bind<ICubeDamageTable>().AsSingle(catalog);
        container.Bind<IObjectBuilder>().AsSingle(new ObjectBuilder(container));
        var machine = new MatchMachine { Model = new MachineModel(stream.ToArray()) };
        MachineConnections spawned;
        container.Build<MachineSpawner>().Spawn(ref machine, Vector3.zero, Quaternion.identity, out spawned);
        return machine.Spawned[0];
    }

    static int Count(string output, string part)
    {
        return Regex.Matches(output, Regex.Escape(part)).Count;
    }

    [Fact]
    public void TheCurrentRobotIsBuiltFromItsLayoutAndALooseCubeIsLeftOut()
    {
        string rover = SceneRun.Output("robot", Arrived);
        string loose = SceneRun.Output("robot", "store players.pilot.currentGarage 1\n" + Arrived);

        Assert.Contains("Robot 289168570: 14 cubes in the layout, 14 joined, bounds centre (2.0, 0.5, 1.0) size (5.0, 2.0, 3.0)", rover);
        Assert.Contains("Robot 289168570: 15 cubes in the layout, 14 joined, bounds centre (2.0, 0.5, 1.0) size (5.0, 2.0, 3.0)", loose);
        Assert.Equal(14, Count(rover, "[CubeInstance, CubeGridLocation, BoxCollider]"));
        Assert.Equal(14, Count(loose, "[CubeInstance, CubeGridLocation, BoxCollider]"));
    }

    [Fact]
    public void CubesJoinOnlyThroughTheFacesTheirTypeJoinsOn()
    {
        // A wheel joins by its sides: the one beside the cube stays, the one on top of it does not.
        SpawnedMachine machine = Spawn(new[] { 1, 1, 0, 0, 0 }, new[] { 3, 2, 0, 0, 0 }, new[] { 3, 1, 1, 0, 0 });

        Assert.Equal(2, machine.Cubes.Count);
        Assert.NotNull(machine.MachineSet.GetMount(new Byte3(2, 0, 0)));
        Assert.Null(machine.MachineSet.GetMount(new Byte3(1, 1, 0)));
        Assert.Equal(2, machine.Root.GetComponentsInChildren<CubeInstance>().Length);
    }

    [Fact]
    public void WeighingPutsASymmetricRobotsCentreInItsMiddleAndGivesTheBodyItsMassAndInertia()
    {
        string output = SceneRun.Output("robot", Arrived);

        // Eight cubes of 1, a heavy cube of 4 and four wheels of 0.5 on the ground, one cube of 1 a cell up.
        Assert.Contains("Mass 15, centre of mass (2.000, 0.067, 1.000)", output);
    }

    [Fact]
    public void InertiaOfKnownShapes()
    {
        // A unit cube of mass 1: m/12 (1 + 1) on each axis, and a fifteenth of the length of that.
        float box = 1f / 6f;
        Rigidbody single = Spawn(new[] { 1, 5, 5, 5, 0 }).Root.GetComponent<Rigidbody>();
        Assert.Equal(new Vector3(5f, 5f, 5f), single.centerOfMass);
        AssertNear(Vector3.one * (box + box * Mathf.Sqrt(3f) / 15f), single.inertiaTensor);

        // Three in a row along x: the outer cubes add m r^2 = 1 about y and z, each cube adds its fifteenth.
        Rigidbody row = Spawn(new[] { 1, 0, 0, 0, 0 }, new[] { 1, 1, 0, 0, 0 }, new[] { 1, 2, 0, 0, 0 }).Root.GetComponent<Rigidbody>();
        Vector3 outer = new Vector3(box, box + 1f, box + 1f);
        outer += Vector3.one * outer.magnitude / 15f;
        Vector3 middle = Vector3.one * (box + box * Mathf.Sqrt(3f) / 15f);
        Assert.Equal(3f, row.mass);
        Assert.Equal(new Vector3(1f, 0f, 0f), row.centerOfMass);
        AssertNear(outer * 2f + middle, row.inertiaTensor);
        Assert.Equal(Quaternion.identity, row.inertiaTensorRotation);
    }

    [Fact]
    public void AnLShapeWithEqualSpreadsTakesItsPrincipalAxesOnTheDiagonals()
    {
        // Arms of three along x and z and a cube in the corner: the spreads along x and z are equal, the cross term is not.
        Rigidbody body = Spawn(new[] { 1, 0, 0, 0, 0 }, new[] { 1, 1, 0, 0, 0 }, new[] { 1, 2, 0, 0, 0 }, new[] { 1, 3, 0, 0, 0 },
            new[] { 1, 0, 0, 1, 0 }, new[] { 1, 0, 0, 2, 0 }, new[] { 1, 0, 0, 3, 0 }, new[] { 1, 1, 0, 1, 0 }).Root.GetComponent<Rigidbody>();
        Assert.Equal(45f, body.inertiaTensorRotation.eulerAngles.y, 3);
        // On the diagonals the moments differ by twice the cross term, sum x z - 8 (7/8)^2 = -41/8.
        Assert.Equal(41f / 4f, Mathf.Abs(body.inertiaTensor.x - body.inertiaTensor.z), 3);
    }

    [Fact]
    public void ABoxShapeKeepsItsFullSizeAndItsCentreTakesTheScale()
    {
        var go = new GameObject("Scaled");
        go.transform.localScale = new Vector3(2f, 3f, 1f);
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = Vector3.one;
        box.center = new Vector3(0.5f, 0.5f, 0f);
        var shape = new ColliderBounds(box);
        Assert.Equal(new Vector3(2f, 3f, 1f), shape.GetSize());
        Assert.Equal(new Vector3(1f, 1.5f, 0f), shape.GetPosition());
        EngineLoop.Unload(true);
    }

    static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 1e-4f, "expected " + expected.ToString("F5") + ", got " + actual.ToString("F5"));
    }

    [Fact]
    public void SpawningRegistersThePlayerAndTeleportsTheRobotInAtTheSpawnPoint()
    {
        string teleporting = SceneRun.Output("robot", "wait 30\n");
        string output = SceneRun.Output("robot", Arrived);

        Assert.Contains("TeleportEffect(Clone)", teleporting);
        Assert.DoesNotContain("Teleported in", teleporting);
        Assert.DoesNotContain("[CubeInstance", teleporting);
        SceneRun.InOrder(output, "Level: spawn 1", "Inventory: player 7 spawned", "Fabric event: TeleportBoxBig PlaySound at 289168570",
            "Teleported in: 289168570 at (20.0, 0.0, 30.0) in 14 steps", "289168570 [Rigidbody, MachineMovement, MachineControl, WheelDriver]");
        Assert.DoesNotContain("TeleportEffect(Clone)", output);
    }

    [Fact]
    public void HeldKeysAndAxesReachTheRobotAndTheFirstMoveIsReportedOnce()
    {
        string output = SceneRun.Output("robot", Arrived + "key W 5\naxis Horizontal -1 5\nkey Space 5\n");

        SceneRun.InOrder(output, "> key W 5", "Analytics first movement", "Machine 1 (289168570) input: 0 1 0 0 0 0 0 0",
            "Machine 1 (289168570) input: -1 0 0 0 0 0 0 0", "Machine 1 (289168570) input: 0 0 1 0 0 0 0 0");
        Assert.Equal(1, Count(output, "Analytics first movement"));
    }

    // Input with no receiver added yet, or after the last one is removed, goes nowhere.
    [Fact]
    public void CharacterInputWithNoReceiverGoesNowhere()
    {
        var source = new CharacterInputComponent();
        source.HandleCharacterInput(new InputCharacterData());
        System.Action<InputCharacterData> receiver = input => { };
        source.AddCharacterInputListener(receiver);
        source.RemoveCharacterInputListener(receiver);
        source.HandleCharacterInput(new InputCharacterData());
    }

    [Fact]
    public void TheGarageRobotDrivesStraightAheadWhileWIsHeldAndStopsWhenItIsLetGo()
    {
        string output = SceneRun.Output("robot", Arrived + "key W 100\nwait 150\n");
        Vector3 At(int second)
        {
            Match m = Regex.Match(output, "t=" + second + ".00 robot at \\((\\S+), \\S+, (\\S+)\\) turned \\(\\S+, (\\S+),");
            float[] v = Enumerable.Range(1, 3).Select(i => float.Parse(m.Groups[i].Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            return new Vector3(v[0], v[2], v[1]);
        }

        // x and z where it is, y its heading.
        Assert.True(At(4).z - At(2).z > 5f && Mathf.Abs(At(4).x - 20f) < 0.01f && Mathf.Abs(Mathf.DeltaAngle(0f, At(4).y)) < 0.1f);
        Assert.True(Mathf.Abs(At(6).z - At(5).z) < 0.05f);
    }

    [Fact]
    public void InputIsSentWhenAnAxisSignOrAButtonChangesAndAtMostOnceIn0125Seconds()
    {
        string Sends(string script)
        {
            string output = SceneRun.Output("robot", Arrived + script);
            return string.Join(" ", Regex.Matches(output, "Game server got OnPlayerInputChanged from pilot: 16 bytes at (\\S+) s").Select(m => m.Groups[1].Value));
        }

        // A stronger push the same way, or looking around, is no change; pressing and letting go are.
        Assert.Equal("1.64 1.84", Sends("axis Vertical 0.3 5\naxis Vertical 0.8 5\naxis Mouse X 1 5\n"));
        // Letting go 0.04 s after pressing goes out once 0.125 s have passed.
        Assert.Equal("1.64 1.78", Sends("key W 2\n"));
    }

    [Fact]
    public void BodySyncPacketsGiveBackTheBodyWithinTheirPrecision()
    {
        var robot = new GameObject("Robot");
        Rigidbody body = robot.AddComponent<Rigidbody>();
        body.position = new Vector3(123.456f, 7.89f, -1000.25f);
        body.rotation = Quaternion.Euler(10f, 200f, 30f);
        body.velocity = new Vector3(3f, -4f, 5f);

        var sent = new BodySyncPacket(body, new Vector3(1f, 2f, 3f), new Vector3(9f, 9f, 9f), 42.5f);
        var received = new BodySyncPacket(sent.Serialize());

        // Positions and speeds take 2048 / 32767 a step, rotations 1 / 32767, so half a step is the most they are off.
        Assert.Equal(42.5f, received.elapsed);
        Assert.True((received.position - new Vector3(1f, 2f, 3f)).magnitude < 0.055f);
        Assert.True((received.bodyState.position - body.position).magnitude < 0.055f);
        Assert.True((received.bodyState.velocity - body.velocity).magnitude < 0.055f);
        Assert.True(Quaternion.Angle(received.bodyState.rotation, body.rotation) < 0.01f);
        Object.DestroyImmediate(robot);
    }
}
