using Svelto.ServiceLayer;

/// <summary>
/// Asks the server to check the player's garages.
/// </summary>
internal interface GarageValidationRequest : IAnswerOnComplete, IServiceRequest
{
}
