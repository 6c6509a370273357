using UnityEngine;

/// <summary>
/// The shape of a sphere collider: the box of its bounds.
/// </summary>
internal sealed class SphereColliderShape : WorldBoundsShape
{
    public SphereColliderShape(Collider collider) : base(collider)
    {
    }
}
