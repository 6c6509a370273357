using Svelto.ServiceLayer;

/// <summary>
/// Ignores a player (IgnoreUserRequest).
/// </summary>
internal interface byk : IServiceRequest<string>, IAnswerOnComplete<FriendRequestAnswer>
{
}
