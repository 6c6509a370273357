using UnityEngine;

/// <summary>
/// One cube of a robot's layout: its type, grid cell, rotation and colour. A rotation is one of
/// 24: the face the cube's top turns to (rotation / 4: up, down, forward, back, right, left),
/// then a quarter turn about that face (rotation % 4).
/// </summary>
internal sealed class ScaleTable
{
    private static readonly Vector3[] Tops =
    {
        Vector3.zero, new Vector3(180f, 0f, 0f), new Vector3(90f, 0f, 0f), new Vector3(-90f, 0f, 0f), new Vector3(0f, 0f, -90f), new Vector3(0f, 0f, 90f)
    };

    public Byte3 gridLocation;
    public uint typeId;
    public byte rotation;
    public byte paletteIndex;
    public bool aeii;

    public static Quaternion RotationToQuaternion(int rotation)
    {
        return Quaternion.Euler(Tops[rotation / 4]) * Quaternion.Euler(0f, 90f * (rotation % 4), 0f);
    }

    /// <summary>
    /// The grid direction of an axis: where the top of a cube turned to that face points.
    /// </summary>
    public static Vector3 AxisToVector(int axis)
    {
        Vector3 top = RotationToQuaternion(axis * 4) * Vector3.up;
        return new Vector3(Mathf.Round(top.x), Mathf.Round(top.y), Mathf.Round(top.z));
    }
}
