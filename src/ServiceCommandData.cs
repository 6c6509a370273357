/// <summary>
/// The data a service command passes to its service.
/// </summary>
internal abstract class ServiceCommandData
{
    public abstract object Data { get; }
}
