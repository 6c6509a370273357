using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The players' robots present in the scene, by target type and index: their root objects, the
/// Rigidbody on each root, and the actor id of a root.
/// </summary>
internal sealed class PlayerSceneRegistry : IPlayerBodyProvider
{
    private readonly Dictionary<(TargetType, int), GameObject> _objects = new Dictionary<(TargetType, int), GameObject>();

    [Svelto.IoC.Inject]
    internal ActorIndexer Actors { private get; set; }

    public void Add(TargetType targetType, int index, GameObject root)
    {
        _objects[(targetType, index)] = root;
    }

    public IEnumerable<int> Indices(TargetType targetType)
    {
        foreach ((TargetType, int) key in _objects.Keys)
        {
            if (key.Item1 == targetType)
            {
                yield return key.Item2;
            }
        }
    }

    public GameObject GetGameObject(TargetType targetType, int index)
    {
        return _objects[(targetType, index)];
    }

    public bool HasTarget(TargetType targetType, GameObject root)
    {
        return _objects.ContainsKey(KeyOf(targetType, root));
    }

    public int TargetId(TargetType targetType, GameObject root)
    {
        return Actors.GetActorId(targetType, KeyOf(targetType, root).Item2);
    }

    public Rigidbody GetRigidbody(TargetType targetType, int index)
    {
        return GetGameObject(targetType, index).GetComponent<Rigidbody>();
    }

    private (TargetType, int) KeyOf(TargetType targetType, GameObject root)
    {
        foreach (KeyValuePair<(TargetType, int), GameObject> entry in _objects)
        {
            if (entry.Key.Item1 == targetType && entry.Value == root)
            {
                return entry.Key;
            }
        }
        return (targetType, -1);
    }
}
