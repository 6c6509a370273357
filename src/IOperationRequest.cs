/// <summary>
/// A request sent as a Photon operation.
/// </summary>
internal interface IOperationRequest
{
}
