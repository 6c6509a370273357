using UnityEngine;

/// <summary>
/// The shape of a capsule collider: the box of its bounds.
/// </summary>
internal sealed class CapsuleColliderShape : WorldBoundsShape
{
    public CapsuleColliderShape(Collider collider) : base(collider)
    {
    }
}
