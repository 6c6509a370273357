using UnityEngine;

/// <summary>
/// A cube in a robot's grid, weapons among them: its data and its object.
/// </summary>
internal sealed class WeaponMount
{
    private readonly BuffEntity _cube;
    private readonly GameObject _cubeObject;

    public WeaponMount(BuffEntity cube, GameObject cubeObject)
    {
        _cube = cube;
        _cubeObject = cubeObject;
    }

    public BuffEntity GetRangeData()
    {
        return _cube;
    }

    public GameObject GetCubeObject()
    {
        return _cubeObject;
    }
}
