using System.Collections.Generic;
using System.IO;

/// <summary>
/// A robot as the server stores it. Its bytes hold the cube count, then for each cube its type
/// (4 bytes), grid cell (x, y, z), rotation and colour (a byte each, the palette index).
/// </summary>
internal sealed class MachineModel
{
    private readonly MachineMap _map;

    public MachineModel(byte[] data)
    {
        var cubes = new List<ScaleTable>();
        using (var reader = new BinaryReader(new MemoryStream(data)))
        {
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                var cube = new ScaleTable();
                cube.typeId = reader.ReadUInt32();
                cube.gridLocation = new Byte3(reader.ReadByte(), reader.ReadByte(), reader.ReadByte());
                cube.rotation = reader.ReadByte();
                cube.paletteIndex = reader.ReadByte();
                cubes.Add(cube);
            }
        }
        _map = new MachineMap(cubes);
    }

    /// <summary>
    /// A robot with no cubes.
    /// </summary>
    public MachineModel()
    {
        _map = new MachineMap(new List<ScaleTable>());
    }

    /// <summary>
    /// A copy whose cubes can change without changing the original's.
    /// </summary>
    public MachineModel(MachineModel model)
    {
        var cubes = new List<ScaleTable>();
        foreach (ScaleTable cube in model._map.GetCubes())
        {
            cubes.Add(new ScaleTable { typeId = cube.typeId, gridLocation = cube.gridLocation, rotation = cube.rotation, paletteIndex = cube.paletteIndex, aeii = cube.aeii });
        }
        _map = new MachineMap(cubes);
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
                cube.paletteIndex = colorMap[i++];
            }
        }
    }

    public MachineMap GetMachineMap()
    {
        return _map;
    }
}
