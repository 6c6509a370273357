using UnityEngine;

/// <summary>
/// The scene's holder of built meshes: new combined objects are made under its root.
/// </summary>
internal sealed class ask
{
    private static readonly ask _instance = new ask();
    private Transform _root;

    public static ask sky()
    {
        return _instance;
    }

    public Transform skz()
    {
        if (_root == null)
        {
            _root = new GameObject("BuiltMeshes").transform;
        }
        return _root;
    }
}
