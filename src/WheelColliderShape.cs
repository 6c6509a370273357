using UnityEngine;

/// <summary>
/// The shape of a wheel collider: the box of its bounds.
/// </summary>
internal sealed class WheelColliderShape : WorldBoundsShape
{
    public WheelColliderShape(Collider collider) : base(collider)
    {
    }
}
