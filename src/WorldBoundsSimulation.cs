/// <summary>
/// Keeps the robots inside the world's bounds.
/// </summary>
internal sealed class WorldBoundsSimulation
{
}
