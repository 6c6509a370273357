using System.Collections.Generic;
using Svelto.Factories;
using UnityEngine;

/// <summary>
/// Makes the cubes of one robot under its root: a blank placeholder object a cube, with the
/// collider shapes of its type, the prefab of its working part if the type has one and, on a child,
/// the placeholder art: a unit box whose vertex colours name the face each vertex is on (red up or
/// down, green front or back, blue right or left; 1 for the positive side, 0.5 for the other), with a
/// material whose fader shows it whole.
/// </summary>
internal sealed class CubeFactory : ICubeFactory
{
    private static Mesh _box;
    private static Material _material;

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
        if (data.prefab != null)
        {
            GameObject part = _parts.Build(data.prefab);
            part.transform.SetParent(cube.transform, false);
            // A build-mode robot is shown, not fought with: its parts' battle behaviours stay off.
            part.SetActive(targetType != TargetType.BUILD);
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
        var art = new GameObject("Mesh");
        art.transform.SetParent(cube.transform, false);
        art.AddComponent<MeshFilter>().sharedMesh = Box();
        if (_material == null)
        {
            _material = new Material(Shader.Find(StringDecoder.GetString(28966725))) { color = Color.white };
            _material.SetFloat(GameView.FaderPropertyName, 0f);
        }
        art.AddComponent<MeshRenderer>().sharedMaterial = _material;
        return cube;
    }

    private static Mesh Box()
    {
        if (_box != null)
        {
            return _box;
        }
        Vector3[] normals = { Vector3.up, Vector3.down, Vector3.forward, Vector3.back, Vector3.right, Vector3.left };
        Color[] faces = { new Color(1f, 0f, 0f), new Color(0.5f, 0f, 0f), new Color(0f, 1f, 0f), new Color(0f, 0.5f, 0f), new Color(0f, 0f, 1f), new Color(0f, 0f, 0.5f) };
        var vertices = new List<Vector3>();
        var triangles = new List<int>();
        for (int f = 0; f < normals.Length; f++)
        {
            Vector3 n = normals[f];
            Vector3 u = Mathf.Abs(n.y) > 0.5f ? Vector3.right : Vector3.up;
            Vector3 v = Vector3.Cross(n, u);
            int first = vertices.Count;
            vertices.Add((n - u - v) * 0.5f);
            vertices.Add((n - u + v) * 0.5f);
            vertices.Add((n + u + v) * 0.5f);
            vertices.Add((n + u - v) * 0.5f);
            triangles.AddRange(new[] { first, first + 1, first + 2, first, first + 2, first + 3 });
        }
        var colors = new Color[24];
        var vertexNormals = new Vector3[24];
        for (int i = 0; i < 24; i++)
        {
            colors[i] = faces[i / 4];
            vertexNormals[i] = normals[i / 4];
        }
        _box = new Mesh
        {
            name = "Box",
            vertices = vertices.ToArray(),
            normals = vertexNormals,
            tangents = new Vector4[24],
            uv = new Vector2[24],
            colors = colors
        };
        _box.SetTriangles(triangles, 0);
        return _box;
    }
}
