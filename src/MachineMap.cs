using System.Collections.Generic;

/// <summary>
/// A robot's cube layout.
/// </summary>
internal sealed class MachineMap
{
    private readonly List<ScaleTable> _cubes;

    public MachineMap(List<ScaleTable> cubes)
    {
        _cubes = cubes;
    }

    public IEnumerable<ScaleTable> GetCubes()
    {
        return _cubes;
    }

    public int GetCubeCount()
    {
        return _cubes.Count;
    }
}
