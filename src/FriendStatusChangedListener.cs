/// <summary>
/// The listener built for IFriendStatusChangedListener.
/// </summary>
internal sealed class FriendStatusChangedListener : IFriendStatusChangedListener
{
}
