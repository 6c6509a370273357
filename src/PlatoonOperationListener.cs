/// <summary>
/// The listener built for IPlatoonOperationInterface.
/// </summary>
internal sealed class PlatoonOperationListener : IPlatoonOperationInterface
{
}
