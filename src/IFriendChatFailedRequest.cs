using Svelto.ServiceLayer;

/// <summary>
/// Reports a failed friend chat (FriendChatFailedRequest).
/// </summary>
internal interface IFriendChatFailedRequest : IServiceRequest<FriendChatFailure>
{
}
