using UnityEngine;

/// <summary>
/// One collider of a cube as it was when the robot was built: whether it is a trigger or
/// carries one of three tags, its world bounds and its shape.
/// </summary>
internal sealed class NavVertex
{
    public bool IsTrigger;
    public bool jpz;
    public bool jqa;
    public bool jqb;
    public Bounds WorldBounds;
    public BoxShape Shape;
}
