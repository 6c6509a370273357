/// <summary>
/// The data a service command passes to its service.
/// </summary>
internal abstract class wy
{
    public abstract object kgb { get; }
}
