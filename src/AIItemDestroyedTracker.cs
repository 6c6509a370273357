/// <summary>
/// Tracks the items destroyed in a practice battle.
/// </summary>
internal sealed class AIItemDestroyedTracker
{
}
