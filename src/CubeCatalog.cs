using System.Collections.Generic;
using System.Text.Json.Nodes;
using UnityEngine;

/// <summary>
/// The cube types, read from Resources/CubeCatalog.txt: a JSON list with, for each type, its id,
/// name, mass, health and optional armour, weight centre, scale, mega flag and joining flag, its
/// placeholder's boxes ([x, y, z, width, height, depth]) and balls ([x, y, z, radius]), the
/// faces it joins on ("+x -y ...", all six when left out), and the prefab of its working part and
/// the kind of weapon it is, if any.
/// </summary>
internal sealed class CubeCatalog : ICubeCatalog, ICubeDamageTable
{
    private static readonly Dictionary<string, Vector3> Faces = new Dictionary<string, Vector3>
    {
        { "+x", Vector3.right }, { "-x", Vector3.left }, { "+y", Vector3.up }, { "-y", Vector3.down }, { "+z", Vector3.forward }, { "-z", Vector3.back }
    };

    private readonly Dictionary<CubeTypeID, CubeTypeData> _types = new Dictionary<CubeTypeID, CubeTypeData>();

    public CubeCatalog()
    {
        TextAsset file = Resources.Load("CubeCatalog") as TextAsset;
        foreach (JsonNode entry in JsonNode.Parse(file.text).AsArray())
        {
            var data = new PersistentCubeData();
            data.cubeType.ID = (CubeTypeID)(uint)entry["id"];
            data.cubeType.name = (string)entry["name"];
            data.mass = (float)entry["mass"];
            data.health = (int)entry["health"];
            data.armour = (int?)entry["armour"] ?? 0;
            data.centre = (float?)entry["centre"] ?? 0f;
            data.scale = (float?)entry["scale"] ?? 1f;
            data.mega = (bool?)entry["mega"] ?? false;
            data.connects = (bool?)entry["connects"] ?? true;
            data.prefab = (string)entry["prefab"];
            if (entry["weapon"] != null)
            {
                data.weapon = System.Enum.Parse<WeaponCategory>((string)entry["weapon"]);
            }
            foreach (string face in ((string)entry["faces"] ?? "+x -x +y -y +z -z").Split(' '))
            {
                data.connectionPoints.Add(new ConnectionPoint(Vector3.zero, Faces[face]));
            }
            foreach (JsonNode box in (entry["boxes"] ?? new JsonArray()).AsArray())
            {
                data.boxes.Add(new Bounds(new Vector3((float)box[0], (float)box[1], (float)box[2]), new Vector3((float)box[3], (float)box[4], (float)box[5])));
            }
            foreach (JsonNode ball in (entry["spheres"] ?? new JsonArray()).AsArray())
            {
                data.spheres.Add(new Bounds(new Vector3((float)ball[0], (float)ball[1], (float)ball[2]), Vector3.one * (float)ball[3] * 2f));
            }
            _types[data.cubeType.ID] = new CubeTypeData { cubeData = data };
        }
    }

    public CubeTypeData CubeTypeDataOf(CubeTypeID id)
    {
        return _types[id];
    }

    public int GetBaseCubeHealthValue(CubeTypeID id)
    {
        return _types[id].cubeData.health;
    }

    public int GetCubeArmourValue(CubeTypeID id)
    {
        return _types[id].cubeData.armour;
    }

    public bool IsMegaModule(CubeTypeID id)
    {
        return _types[id].cubeData.mega;
    }

    public bool Connects(CubeTypeID id)
    {
        return _types[id].cubeData.connects;
    }
}
