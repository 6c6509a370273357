using UnityEngine;

/// <summary>
/// One collider of a cube as it was when the robot was built: whether it is a trigger (jpy) or
/// carries one of three tags, its world bounds (jqd) and its shape.
/// </summary>
internal sealed class NavVertex
{
    public bool jpy;
    public bool jpz;
    public bool jqa;
    public bool jqb;
    public Bounds jqd;
    public BoxShape Shape;
}
