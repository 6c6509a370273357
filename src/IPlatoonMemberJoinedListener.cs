/// <summary>
/// Listens for a platoon member joined.
/// </summary>
internal interface IPlatoonMemberJoinedListener : IBuffsBase
{
}
