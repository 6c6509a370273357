/// <summary>
/// Listens for a friend removed from the friend list.
/// </summary>
internal interface ISocialHandler : IFriendListHandler<FriendList>
{
}
