/// <summary>
/// The listener built for IClanInviteReceivedListener.
/// </summary>
internal sealed class ClanInviteReceivedListener : IClanInviteReceivedListener
{
}
