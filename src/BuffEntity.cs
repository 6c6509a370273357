using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A cube of a built robot: its type, grid cell and rotation, the shapes of its colliders, its
/// health and healing, its palette colour (usedIndex), its node in the connection graph, and what the
/// inertia calculation weighs it by. Its network id is its cell's grid key; it is active while it has
/// health.
/// </summary>
internal sealed class BuffEntity
{
    private readonly HealLink _links;
    private readonly PersistentCubeData _cube;
    private CubeInstance _instance;
    private readonly CubeBoosts _boosts = new CubeBoosts();

    public Byte3 AnchorPoint;
    public int Rotation;
    public NavVertex[] shapes;
    public bool Connected;
    public int Health;
    public int CubeMaxHealth;
    public int ReviveProgress;
    public int LastHealAmount;
    public int PendingHeal;
    public int dxm;
    public int dxn;
    public byte usedIndex;
    // Marks the cube for its palette mesh when the meshes are rebuilt.
    public int dya;
    public bool dxt;
    public Vector3 dxu;
    public readonly List<Byte3> ExtraCells = new List<Byte3>();

    public BuffEntity(HealLink links, PersistentCubeData cube, Byte3 cell, int rotation)
    {
        _links = links;
        _cube = cube;
        AnchorPoint = cell;
        Rotation = rotation;
    }

    public PersistentCubeData GetCube()
    {
        return _cube;
    }

    public HealLink GetLinks()
    {
        return _links;
    }

    public void SetInstance(CubeInstance instance)
    {
        _instance = instance;
    }

    public GameObject GetGameObject()
    {
        return _instance.gameObject;
    }

    public CubeBoosts GetBoosts()
    {
        return _boosts;
    }

    public bool IsActive()
    {
        return Health > 0;
    }

    public int NetworkId
    {
        get { return AnchorPoint.GridKey(); }
    }

    /// <summary>
    /// The health the cube lacks.
    /// </summary>
    public int HealCapacity
    {
        get { return CubeMaxHealth - Health; }
    }

    /// <summary>
    /// Whether the cube's type, turned by the rotation, joins at that point in that direction.
    /// </summary>
    public bool HasConnectionPoint(Quaternion rotation, Vector3 direction, Vector3 offset)
    {
        return ConnectionRules.HasConnectionPoint(_cube, rotation, direction, offset);
    }

    public float objectWeight
    {
        get { return _cube.mass; }
    }

    public float objectScale
    {
        get { return _cube.scale; }
    }

    /// <summary>
    /// The volume of the cube's collider boxes.
    /// </summary>
    public float objectVolume
    {
        get
        {
            float volume = 0f;
            foreach (NavVertex shape in shapes)
            {
                Vector3 size = shape.Shape.GetSize();
                volume += Mathf.Abs(size.x * size.y * size.z);
            }
            return volume;
        }
    }

    public float objectDensity
    {
        get { return objectVolume > 0f ? objectWeight / objectVolume : 0f; }
    }

    /// <summary>
    /// The axis the cube's top points along (see ScaleTable.AxisToVector).
    /// </summary>
    public int NormalAxis
    {
        get { return Rotation / 4; }
    }

    public float AnchorDistance
    {
        get { return _cube.centre; }
    }
}
