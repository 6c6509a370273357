/// <summary>
/// Listens for a platoon member's status changed.
/// </summary>
internal interface IPlatoonMemberStatusChangedListener : IBuffsBase
{
}
