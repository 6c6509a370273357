using UnityEngine;

/// <summary>
/// The shape of a wheel collider: the box of its bounds.
/// </summary>
internal sealed class acc : aqj
{
    public acc(Collider collider) : base(collider)
    {
    }
}
