/// <summary>
/// A vertex of a robot's shape.
/// </summary>
internal abstract class NavVertex
{
    public BoxShape Shape;
}
