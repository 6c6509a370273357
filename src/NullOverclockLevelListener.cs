/// <summary>
/// The overclock level listener of Classic and Pit battles, which have no overclock.
/// </summary>
internal abstract class NullOverclockLevelListener : IOverclockLevelListener
{
}
