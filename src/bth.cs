using UnityEngine;

/// <summary>
/// The shape of a capsule collider: the box of its bounds.
/// </summary>
internal sealed class bth : aqj
{
    public bth(Collider collider) : base(collider)
    {
    }
}
