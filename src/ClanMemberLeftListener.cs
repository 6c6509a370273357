/// <summary>
/// The listener built for IClanMemberLeftListener.
/// </summary>
internal sealed class ClanMemberLeftListener : IClanMemberLeftListener
{
}
