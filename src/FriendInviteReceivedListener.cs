/// <summary>
/// The listener built for IFriendInviteReceivedListener.
/// </summary>
internal sealed class FriendInviteReceivedListener : IFriendInviteReceivedListener
{
}
