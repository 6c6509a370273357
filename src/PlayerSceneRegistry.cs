using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The players' robots present in the scene, by target type and index: their root objects, and
/// the Rigidbody on each root.
/// </summary>
internal sealed class PlayerSceneRegistry : IPlayerBodyProvider
{
    private readonly Dictionary<(TargetType, int), GameObject> _objects = new Dictionary<(TargetType, int), GameObject>();

    public void Add(TargetType targetType, int index, GameObject root)
    {
        _objects[(targetType, index)] = root;
    }

    public GameObject GetGameObject(TargetType targetType, int index)
    {
        return _objects[(targetType, index)];
    }

    public Rigidbody GetRigidbody(TargetType targetType, int index)
    {
        return GetGameObject(targetType, index).GetComponent<Rigidbody>();
    }
}
