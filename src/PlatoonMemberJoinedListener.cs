/// <summary>
/// The listener built for IPlatoonMemberJoinedListener.
/// </summary>
internal sealed class PlatoonMemberJoinedListener : IPlatoonMemberJoinedListener
{
}
