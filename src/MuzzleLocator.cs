using UnityEngine;

/// <summary>
/// Converts between a robot's grid cells and the world.
/// </summary>
internal static class MuzzleLocator
{
    /// <summary>
    /// The slot's cell, one unit a cell, turned to the body's orientation: where the slot sits
    /// relative to the body. Every target type shares this grid.
    /// </summary>
    public static Vector3 GetMuzzleOffset(Transform body, Byte3 slot, TargetType targetType)
    {
        return body.TransformDirection(new Vector3(slot.x, slot.y, slot.z));
    }

    /// <summary>
    /// The centre of a cell in the robot's space.
    /// </summary>
    public static Vector3 ToWorldPoint(Byte3 cell, TargetType targetType)
    {
        return cell.ToVector3();
    }

    /// <summary>
    /// A vector in cells, in the robot's space.
    /// </summary>
    public static Vector3 ToWorldVector(Vector3 cells, TargetType targetType)
    {
        return cells;
    }

    /// <summary>
    /// The grid key of the cell a point of the robot's space lies in.
    /// </summary>
    public static int HashLocation(Vector3 position, TargetType targetType)
    {
        return new Byte3(position).GetHashCode();
    }

    /// <summary>
    /// The range of cells whose centres lie inside the bounds.
    /// </summary>
    public static void GetCellRange(Bounds bounds, TargetType targetType, out Int3 min, out Int3 max)
    {
        Vector3 low = bounds.min;
        Vector3 high = bounds.max;
        min = new Int3(Mathf.CeilToInt(low.x), Mathf.CeilToInt(low.y), Mathf.CeilToInt(low.z));
        max = new Int3(Mathf.FloorToInt(high.x), Mathf.FloorToInt(high.y), Mathf.FloorToInt(high.z));
    }

    /// <summary>
    /// The cell a point of the robot's space lies in.
    /// </summary>
    public static Byte3 ToGridPosition(Vector3 point, TargetType targetType)
    {
        return new Byte3(point);
    }

    /// <summary>
    /// A point of the robot's grid space in the world, as the body stands.
    /// </summary>
    public static Vector3 ToWorldPosition(Vector3 point, Rigidbody body, TargetType targetType)
    {
        return body.transform.TransformPoint(point);
    }
}
