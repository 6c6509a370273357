/// <summary>
/// Tracks the items destroyed in a Normal or Ranked battle.
/// </summary>
internal abstract class ItemDestroyedTracker
{
}
