using Svelto.ServiceLayer;

/// <summary>
/// Redeems the serial key it is given.
/// </summary>
internal interface IApplySerialKeyRequest : IServiceRequest<string>, IAnswerOnComplete<SerialKeyResult>
{
}
