using Svelto.ES.Legacy;

/// <summary>
/// The entity system of a context: components leave it through its engines root.
/// </summary>
internal sealed class EntitySystemContext : IEntitySystemContext
{
    private readonly EnginesRoot _enginesRoot;

    public EntitySystemContext(EnginesRoot enginesRoot)
    {
        _enginesRoot = enginesRoot;
    }

    public void RemoveComponent(IComponent component)
    {
        _enginesRoot.RemoveComponent(component);
    }
}
