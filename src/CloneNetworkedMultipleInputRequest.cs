using Svelto.ServiceLayer;

/// <summary>
/// Answers with a copy of the character input kept for the session.
/// </summary>
internal interface CloneNetworkedMultipleInputRequest : IAnswerOnComplete<byte[]>, IServiceRequest
{
}
