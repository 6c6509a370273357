using Svelto.ES.Legacy;

/// <summary>
/// The entity system.
/// </summary>
internal interface IEntitySystemContext
{
    void RemoveComponent(IComponent component);
}
