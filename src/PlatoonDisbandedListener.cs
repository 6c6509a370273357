/// <summary>
/// The listener built for IPlatoonDisbandedListener.
/// </summary>
internal sealed class PlatoonDisbandedListener : IPlatoonDisbandedListener
{
}
