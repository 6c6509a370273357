using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A cube type as the catalog keeps it: its weight and health, the faces it joins on and the
/// collider shapes of its placeholder.
/// </summary>
internal sealed class PersistentCubeData
{
    /// <summary>
    /// A cube type's id and name.
    /// </summary>
    internal struct CubeType
    {
        public CubeTypeID ID;
        public string name;
    }

    public CubeType cubeType;
    public bool isGoReused;
    public float mass;
    public float scale = 1f;
    // How far the cube's weight sits from its cell's centre, towards the cube's top.
    public float centre;
    public int health;
    public int armour;
    public bool mega;
    public bool connects = true;
    // The prefab of the cube's working part (a weapon, a shield), built into its placeholder, and the
    // kind of weapon it is, if one.
    public string prefab;
    public WeaponCategory? weapon;
    public readonly List<ConnectionPoint> connectionPoints = new List<ConnectionPoint>();
    public readonly List<Bounds> boxes = new List<Bounds>();
    // Each ball fills its bounds: the bounds' centre and half its width, the radius.
    public readonly List<Bounds> spheres = new List<Bounds>();
}
