/// <summary>
/// Marks the request that the service request factory creates for it.
/// </summary>
internal interface IGenericServiceRequest
{
}
