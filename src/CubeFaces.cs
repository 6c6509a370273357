using UnityEngine;

/// <summary>
/// Names the face of a cube a direction points out of.
/// </summary>
internal static class CubeFaces
{
    /// <summary>
    /// The face along the direction's largest axis; a zero direction is Other.
    /// </summary>
    public static CubeFace FromDirection(Vector3 direction)
    {
        Vector3 size = new Vector3(Mathf.Abs(direction.x), Mathf.Abs(direction.y), Mathf.Abs(direction.z));
        if (size.y >= size.x && size.y >= size.z && size.y > 0f)
        {
            return direction.y > 0f ? CubeFace.Up : CubeFace.Down;
        }
        if (size.x >= size.z && size.x > 0f)
        {
            return direction.x > 0f ? CubeFace.Right : CubeFace.Left;
        }
        if (size.z > 0f)
        {
            return direction.z > 0f ? CubeFace.Front : CubeFace.Back;
        }
        return CubeFace.Other;
    }
}
