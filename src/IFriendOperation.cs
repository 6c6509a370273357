/// <summary>
/// An operation on a friend.
/// </summary>
internal interface IFriendOperation
{
}
