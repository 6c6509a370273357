/// <summary>
/// Pools game objects for reuse.
/// </summary>
internal sealed class GameObjectPool
{
}
