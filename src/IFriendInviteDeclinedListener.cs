/// <summary>
/// Listens for a friend invite declined.
/// </summary>
internal interface IFriendInviteDeclinedListener : IBuffsBase
{
}
