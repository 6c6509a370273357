/// <summary>
/// Listens for a friend invite cancelled.
/// </summary>
internal interface IFriendInviteCancelledListener : IBuffsBase
{
}
