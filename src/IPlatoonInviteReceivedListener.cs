/// <summary>
/// Listens for a platoon invite received.
/// </summary>
internal interface IPlatoonInviteReceivedListener : IBuffsBase
{
}
