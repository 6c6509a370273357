using System.IO;
using UnityEngine;
using Xunit;

public class RobotTests
{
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
        var machine = new bks { zwu = new MachineModel(stream.ToArray()) };
        bzw spawned;
        container.Build<uu>().jov(ref machine, Vector3.zero, Quaternion.identity, out spawned);
        return machine.zwx[0];
    }

    [Fact]
    public void CubesJoinOnlyThroughTheFacesTheirTypeJoinsOn()
    {
        // A wheel joins by its sides: the one beside the cube stays, the one on top of it does not.
        SpawnedMachine machine = Spawn(new[] { 1, 1, 0, 0, 0 }, new[] { 3, 2, 0, 0, 0 }, new[] { 3, 1, 1, 0, 0 });

        Assert.Equal(2, machine.Cubes.Count);
        Assert.NotNull(machine.MachineSet.GetMount(new Byte3(2, 0, 0)));
        Assert.Null(machine.MachineSet.GetMount(new Byte3(1, 1, 0)));
        Assert.Equal(2, machine.aeqs.GetComponentsInChildren<CubeInstance>().Length);
    }

    [Fact]
    public void InertiaOfKnownShapes()
    {
        // A unit cube of mass 1: m/12 (1 + 1) on each axis, and a fifteenth of the length of that.
        float box = 1f / 6f;
        Rigidbody single = Spawn(new[] { 1, 5, 5, 5, 0 }).aeqs.GetComponent<Rigidbody>();
        Assert.Equal(new Vector3(5f, 5f, 5f), single.centerOfMass);
        AssertNear(Vector3.one * (box + box * Mathf.Sqrt(3f) / 15f), single.inertiaTensor);

        // Three in a row along x: the outer cubes add m r^2 = 1 about y and z, each cube adds its fifteenth.
        Rigidbody row = Spawn(new[] { 1, 0, 0, 0, 0 }, new[] { 1, 1, 0, 0, 0 }, new[] { 1, 2, 0, 0, 0 }).aeqs.GetComponent<Rigidbody>();
        Vector3 outer = new Vector3(box, box + 1f, box + 1f);
        outer += Vector3.one * outer.magnitude / 15f;
        Vector3 middle = Vector3.one * (box + box * Mathf.Sqrt(3f) / 15f);
        Assert.Equal(3f, row.mass);
        Assert.Equal(new Vector3(1f, 0f, 0f), row.centerOfMass);
        AssertNear(outer * 2f + middle, row.inertiaTensor);
        Assert.Equal(Quaternion.identity, row.inertiaTensorRotation);
    }

    static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 1e-4f, "expected " + expected.ToString("F5") + ", got " + actual.ToString("F5"));
    }
}
