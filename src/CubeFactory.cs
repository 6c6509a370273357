using Svelto.Factories;
using UnityEngine;

/// <summary>
/// Makes the cubes of one robot under its root: a blank placeholder object a cube, with the
/// collider shapes of its type, a material whose fader shows it whole, and the prefab of its
/// working part if the type has one.
/// </summary>
internal sealed class CubeFactory : ICubeFactory
{
    private readonly Transform _root;
    private readonly ICubeCatalog _catalog;
    private readonly IGameObjectFactory _parts;

    public CubeFactory(Transform root, ICubeCatalog catalog, IGameObjectFactory parts)
    {
        _root = root;
        _catalog = catalog;
        _parts = parts;
    }

    public GameObject BuildCube(CubeTypeID id, Vector3 position, Quaternion rotation, TargetType targetType)
    {
        PersistentCubeData data = _catalog.CubeTypeDataOf(id).cubeData;
        var cube = new GameObject(data.cubeType.name);
        cube.transform.SetParent(_root, false);
        cube.transform.localPosition = position;
        cube.transform.localRotation = rotation;
        cube.AddComponent<CubeInstance>();
        Material material = new Material(Shader.Find(data.cubeType.name));
        material.SetFloat(GameView.FaderPropertyName, 0f);
        cube.AddComponent<MeshRenderer>().material = material;
        if (data.prefab != null)
        {
            _parts.Build(data.prefab).transform.SetParent(cube.transform, false);
        }
        foreach (Bounds box in data.boxes)
        {
            BoxCollider collider = cube.AddComponent<BoxCollider>();
            collider.center = box.center;
            collider.size = box.size;
        }
        foreach (Bounds ball in data.spheres)
        {
            SphereCollider collider = cube.AddComponent<SphereCollider>();
            collider.center = ball.center;
            collider.radius = ball.extents.x;
        }
        return cube;
    }
}
