/// <summary>
/// The listener built for IPlatoonDeclareWarGuildOperationCallback.
/// </summary>
internal sealed class PlatoonDeclareWarGuildOperationFunctor : IPlatoonDeclareWarGuildOperationCallback
{
}
