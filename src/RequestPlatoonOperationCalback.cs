/// <summary>
/// The listener built for IRequestPlatoonOperation.
/// </summary>
internal sealed class RequestPlatoonOperationCalback : IRequestPlatoonOperation
{
}
