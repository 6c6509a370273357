using UnityEngine;

/// <summary>
/// Finds a part's place in its robot.
/// </summary>
internal static class TransformExtensions
{
    /// <summary>
    /// The root of the robot the transform belongs to.
    /// </summary>
    public static Transform GetRobotRoot(this Transform transform)
    {
        return transform.root;
    }
}
