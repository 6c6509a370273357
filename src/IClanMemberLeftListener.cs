/// <summary>
/// Listens for a clan member left.
/// </summary>
internal interface IClanMemberLeftListener : IBuffsBase
{
}
