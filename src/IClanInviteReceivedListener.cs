/// <summary>
/// Listens for a clan invite received.
/// </summary>
internal interface IClanInviteReceivedListener : IBuffsBase
{
}
