/// <summary>
/// The listener built for IPlatoonMemberLeftListener.
/// </summary>
internal sealed class PlatoonMemberLeftListener : IPlatoonMemberLeftListener
{
}
