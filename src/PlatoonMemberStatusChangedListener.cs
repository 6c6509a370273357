/// <summary>
/// The listener built for IPlatoonMemberStatusChangedListener.
/// </summary>
internal sealed class PlatoonMemberStatusChangedListener : IPlatoonMemberStatusChangedListener
{
}
