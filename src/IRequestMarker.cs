using Svelto.ServiceLayer;

/// <summary>
/// Un-ignores a player (UnignoreUserRequest).
/// </summary>
internal interface IRequestMarker : IServiceRequest<string>, IAnswerOnComplete<FriendRequestAnswer>
{
}
