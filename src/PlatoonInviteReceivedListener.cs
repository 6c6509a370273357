/// <summary>
/// The listener built for IPlatoonInviteReceivedListener.
/// </summary>
internal sealed class PlatoonInviteReceivedListener : IPlatoonInviteReceivedListener
{
}
