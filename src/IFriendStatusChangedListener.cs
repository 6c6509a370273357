/// <summary>
/// Listens for a friend's status changed.
/// </summary>
internal interface IFriendStatusChangedListener : IBuffsBase
{
}
