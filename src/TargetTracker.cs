/// <summary>
/// The target the local player's weapons track.
/// </summary>
internal sealed class TargetTracker : ITargetTracker
{
}
