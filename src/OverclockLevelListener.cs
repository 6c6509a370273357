/// <summary>
/// Listens to the overclock level of the weapons in Normal, Ranked and practice battles.
/// </summary>
internal abstract class OverclockLevelListener : IOverclockLevelListener
{
}
