/// <summary>
/// The listener built for IPlatoonInviteCancelledListener.
/// </summary>
internal sealed class PlatoonInviteCancelledListener : IPlatoonInviteCancelledListener
{
}
