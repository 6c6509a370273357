using Svelto.ServiceLayer;

/// <summary>
/// Fetches the player's chat flags: premium, developer and moderator.
/// </summary>
internal interface DataFetchRequest : IServiceRequest, IAnswerOnComplete<ServiceResponse>
{
}
