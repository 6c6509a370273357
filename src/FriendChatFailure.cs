/// <summary>
/// A failed friend chat: the friend and what happened.
/// </summary>
internal sealed class FriendChatFailure
{
    public string Friend;
    public ChatPolicy.FriendChatError Error;
}
