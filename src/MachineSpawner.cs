using System.Collections.Generic;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.IoC;
using UnityEngine;

/// <summary>
/// Spawns robots: builds a robot's cubes from its model under a new root with a Rigidbody, weighs
/// it (the body takes the cubes' total mass, their centre of mass and their inertia), then puts
/// the root where it is asked. The scripts of its cubes' working parts are injected. A robot falls
/// under gravity, its cubes colliding as their shapes; one on movement parts starts its movement once
/// it is in the world, dropped onto its parts from where the bottom of its bounds is half a cell above
/// the point it was put on.
/// </summary>
internal sealed class MachineSpawner
{
    private const float DropHeight = 0.5f;

    [Inject]
    public ICubeCatalog CubeCatalog { private get; set; }

    [Inject]
    public ICubeDamageTable CubeDamageTable { private get; set; }

    [Inject]
    public IObjectBuilder Builder { private get; set; }

    /// <summary>
    /// The robot is built at the world's origin, where its space and the world's agree, and moved
    /// once it is weighed.
    /// </summary>
    public void Spawn(ref MatchMachine machine, Vector3 position, Quaternion rotation, out MachineConnections spawned)
    {
        var root = new GameObject("Machine");
        Rigidbody body = root.AddComponent<Rigidbody>();
        var machineSet = new PlayerMachineSet();
        var info = new MachineInfo();
        var cubes = new FasterList<BuffEntity>();
        var builder = new MachineBuilder(new CubeFactory(root.transform, CubeCatalog, new GameObjectFactory()), CubeCatalog, CubeDamageTable, new Dictionary<CubeTypeID, GameObject>(), new GraphContext());
        spawned = builder.BuildMachine(machine.Model.GetMachineMap(), machineSet, info, cubes, TargetType.Player);

        float mass = 0f;
        for (int i = 0; i < cubes.Count; i++)
        {
            mass += cubes[i].objectWeight;
            // The builder reads the cube's solid colliders into its shapes (about the cube, in the robot's axes) and takes
            // them off; the cube gets their boxes back to collide with.
            Transform cube = machineSet.GetMount(cubes[i].AnchorPoint).GetCubeObject().transform;
            foreach (NavVertex shape in cubes[i].shapes)
            {
                if (!shape.IsTrigger && !shape.jqa && !shape.jqb)
                {
                    BoxCollider box = cube.gameObject.AddComponent<BoxCollider>();
                    box.center = cube.InverseTransformDirection(shape.Shape.GetPosition());
                    Vector3 size = cube.InverseTransformDirection(shape.Shape.GetSize());
                    box.size = new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), Mathf.Abs(size.z));
                }
            }
        }
        body.mass = mass;
        var inertia = new InertiaCalculator(result =>
        {
            body.centerOfMass = result.Center;
            body.inertiaTensor = result.Inertia;
            body.inertiaTensorRotation = result.Rotation;
        }, cubes.Count);
        inertia.SetBodies(cubes);
        inertia.Calculate();

        foreach (MonoBehaviour part in root.GetComponentsInChildren<MonoBehaviour>(true))
        {
            Builder.Inject(part);
        }
        body.useGravity = true;
        if (Simulation.MachineMovement.Moves(root))
        {
            root.AddComponent<Simulation.MachineMovement>().dropHeight = DropHeight - info.MachineCenter.y + info.MachineSize.y / 2f;
        }
        root.transform.position = position;
        root.transform.rotation = rotation;
        machine.Spawned = new List<SpawnedMachine> { new SpawnedMachine(root, machineSet, info, cubes) };
    }
}
