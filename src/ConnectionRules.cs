using UnityEngine;

/// <summary>
/// How cubes join: through connection points, each a cell of the cube and a face direction.
/// </summary>
internal static class ConnectionRules
{
    /// <summary>
    /// Whether the cube type, turned by the rotation, has a connection point at the offset (a
    /// cell in the cube's own space) facing the direction.
    /// </summary>
    public static bool HasConnectionPoint(PersistentCubeData cube, Quaternion rotation, Vector3 direction, Vector3 offset)
    {
        foreach (ConnectionPoint point in cube.connectionPoints)
        {
            if ((point.offset - offset).sqrMagnitude < 0.01f && (rotation * point.direction - direction).sqrMagnitude < 0.01f)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Whether the cube type, turned by the rotation, joins on a face that points in the direction.
    /// </summary>
    public static bool JoinsOnFace(PersistentCubeData cube, Quaternion rotation, Vector3 direction)
    {
        foreach (ConnectionPoint point in cube.connectionPoints)
        {
            if ((rotation * point.direction - direction).sqrMagnitude < 0.01f)
            {
                return true;
            }
        }
        return false;
    }
}
