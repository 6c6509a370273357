/// <summary>
/// Stores a payload.
/// </summary>
internal interface IPayloadRequest
{
}
