using UnityEngine;

/// <summary>
/// The shape of a sphere collider: the box of its bounds.
/// </summary>
internal sealed class uz : aqj
{
    public uz(Collider collider) : base(collider)
    {
    }
}
