using UnityEngine;

/// <summary>
/// One cube a palette mesh is made of: the cube's object and its data.
/// </summary>
internal sealed class PaletteMeshCube
{
    public readonly Transform cubeTransform;
    public readonly BuffEntity cube;

    public PaletteMeshCube(Transform cubeTransform, BuffEntity cube)
    {
        this.cubeTransform = cubeTransform;
        this.cube = cube;
    }
}
