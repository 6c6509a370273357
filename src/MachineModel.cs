using System.Collections.Generic;
using System.IO;

/// <summary>
/// A robot as the server stores it. Its bytes hold the cube count, then for each cube its type
/// (4 bytes), grid cell (x, y, z), rotation and colour (a byte each, the palette index).
/// </summary>
internal sealed class MachineModel
{
    private readonly acr _map;

    public MachineModel(byte[] data)
    {
        var cubes = new List<ScaleTable>();
        using (var reader = new BinaryReader(new MemoryStream(data)))
        {
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                var cube = new ScaleTable();
                cube.aeie = reader.ReadUInt32();
                cube.aeif = new Byte3(reader.ReadByte(), reader.ReadByte(), reader.ReadByte());
                cube.aeig = reader.ReadByte();
                cube.aeih = reader.ReadByte();
                cubes.Add(cube);
            }
        }
        _map = new acr(cubes);
    }

    /// <summary>
    /// A robot with no cubes.
    /// </summary>
    public MachineModel()
    {
        _map = new acr(new List<ScaleTable>());
    }

    /// <summary>
    /// A copy whose cubes can change without changing the original's.
    /// </summary>
    public MachineModel(MachineModel model)
    {
        var cubes = new List<ScaleTable>();
        foreach (ScaleTable cube in model._map.GetCubes())
        {
            cubes.Add(new ScaleTable { aeie = cube.aeie, aeif = cube.aeif, aeig = cube.aeig, aeih = cube.aeih, aeii = cube.aeii });
        }
        _map = new acr(cubes);
    }

    /// <summary>
    /// Paints the cubes with a colour map, a palette index a cube in layout order; an empty map
    /// leaves the colours as they are.
    /// </summary>
    public void SetColorData(byte[] colorMap)
    {
        int i = 0;
        foreach (ScaleTable cube in _map.GetCubes())
        {
            if (i < colorMap.Length)
            {
                cube.aeih = colorMap[i++];
            }
        }
    }

    public acr GetMachineMap()
    {
        return _map;
    }
}
