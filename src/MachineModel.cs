using System.Collections.Generic;
using System.IO;

/// <summary>
/// A robot as the server stores it. Its bytes hold the cube count, then for each cube its type
/// (4 bytes), grid cell (x, y, z), rotation and colour (a byte each).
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

    public acr GetMachineMap()
    {
        return _map;
    }
}
