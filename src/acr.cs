using System.Collections.Generic;

/// <summary>
/// A robot's cube layout.
/// </summary>
internal sealed class acr
{
    private readonly List<ScaleTable> _cubes;

    public acr(List<ScaleTable> cubes)
    {
        _cubes = cubes;
    }

    public IEnumerable<ScaleTable> GetCubes()
    {
        return _cubes;
    }

    public int lwk()
    {
        return _cubes.Count;
    }
}
