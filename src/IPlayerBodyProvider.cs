using UnityEngine;

/// <summary>
/// The players' rigid bodies.
/// </summary>
internal interface IPlayerBodyProvider
{
    Rigidbody GetRigidbody(TargetType targetType, int index);
}
