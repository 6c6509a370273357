using UnityEngine;

/// <summary>
/// One cube a palette mesh is made of: the cube's object and its data.
/// </summary>
internal sealed class bjk
{
    public readonly Transform znq;
    public readonly BuffEntity znr;

    public bjk(Transform cubeTransform, BuffEntity cube)
    {
        znq = cubeTransform;
        znr = cube;
    }
}
