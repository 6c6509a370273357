/// <summary>
/// Listens for a platoon invite cancelled.
/// </summary>
internal interface IPlatoonInviteCancelledListener : IBuffsBase
{
}
