/// <summary>
/// The game's context: one instance, with the factory of its entities.
/// </summary>
internal sealed class GameContext
{
    private static readonly GameContext Instance = new GameContext();

    private readonly EntityFactory _entityFactory = new EntityFactory();

    public static GameContext GetInstance()
    {
        return Instance;
    }

    public EntityFactory GetEntityFactory()
    {
        return _entityFactory;
    }
}
