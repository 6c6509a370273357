/// <summary>
/// The listener built for IClanMemberJoinedListener.
/// </summary>
internal sealed class ClanMemberJoinedListener : IClanMemberJoinedListener
{
}
