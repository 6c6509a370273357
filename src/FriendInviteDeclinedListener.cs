/// <summary>
/// The listener built for IFriendInviteDeclinedListener.
/// </summary>
internal sealed class FriendInviteDeclinedListener : IFriendInviteDeclinedListener
{
}
