/// <summary>
/// Listens for a platoon member left.
/// </summary>
internal interface IPlatoonMemberLeftListener : IBuffsBase
{
}
