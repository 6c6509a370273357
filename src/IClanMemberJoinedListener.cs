/// <summary>
/// Listens for a clan member joined.
/// </summary>
internal interface IClanMemberJoinedListener : IBuffsBase
{
}
