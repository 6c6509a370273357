using UnityEngine;

/// <summary>
/// The scene's holder of built meshes: new combined objects are made under its root.
/// </summary>
internal sealed class BuiltMeshesRoot
{
    private static readonly BuiltMeshesRoot _instance = new BuiltMeshesRoot();
    private Transform _root;

    public static BuiltMeshesRoot GetInstance()
    {
        return _instance;
    }

    public Transform GetRoot()
    {
        if (_root == null)
        {
            _root = new GameObject("BuiltMeshes").transform;
        }
        return _root;
    }
}
