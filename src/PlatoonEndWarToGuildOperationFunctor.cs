/// <summary>
/// The listener built for IPlatoonEndWarToGuildOperationCallback.
/// </summary>
internal sealed class PlatoonEndWarToGuildOperationFunctor : IPlatoonEndWarToGuildOperationCallback
{
}
