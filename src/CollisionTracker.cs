/// <summary>
/// Tracks the robots' collisions.
/// </summary>
internal sealed class CollisionTracker
{
}
