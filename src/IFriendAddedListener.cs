/// <summary>
/// Listens for a friend added.
/// </summary>
internal interface IFriendAddedListener : IBuffsBase
{
}
