/// <summary>
/// The listener built for IFriendAddedListener.
/// </summary>
internal sealed class FriendAddedListener : IFriendAddedListener
{
}
