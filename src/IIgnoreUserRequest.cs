using Svelto.ServiceLayer;

/// <summary>
/// Ignores a player (IgnoreUserRequest).
/// </summary>
internal interface IIgnoreUserRequest : IServiceRequest<string>, IAnswerOnComplete<FriendRequestAnswer>
{
}
