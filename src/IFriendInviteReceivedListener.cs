/// <summary>
/// Listens for a friend invite received.
/// </summary>
internal interface IFriendInviteReceivedListener : IBuffsBase
{
}
