/// <summary>
/// A body's mass and centre of mass.
/// </summary>
internal sealed class MassInfo
{
    public float mass;
}
