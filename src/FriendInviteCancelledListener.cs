/// <summary>
/// The listener built for IFriendInviteCancelledListener.
/// </summary>
internal sealed class FriendInviteCancelledListener : IFriendInviteCancelledListener
{
}
