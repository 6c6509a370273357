/// <summary>
/// Pools game objects for reuse.
/// </summary>
internal abstract class GameObjectPool
{
}
