/// <summary>
/// The listener built for IPlatoonKickedListener.
/// </summary>
internal sealed class PlatoonKickedListener : IPlatoonKickedListener
{
}
