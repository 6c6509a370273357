/// <summary>
/// The base of the network components.
/// </summary>
internal abstract class NetworkComponentBase
{
}
