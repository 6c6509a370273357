/// <summary>
/// Stores a payload.
/// </summary>
internal interface IPayloadRequest : Svelto.ServiceLayer.IServiceRequest<byte[]>, Svelto.ServiceLayer.IAnswerOnComplete
{
}
