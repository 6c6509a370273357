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
}
