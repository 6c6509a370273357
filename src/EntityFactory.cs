using System.Collections.Generic;

/// <summary>
/// Builds the game's entities from their descriptors and keeps them.
/// </summary>
internal sealed class EntityFactory
{
    private readonly List<EntityDescriptorInfo> _entities = new List<EntityDescriptorInfo>();

    public void BuildEntity(EntityDescriptorInfo descriptor)
    {
        _entities.Add(descriptor);
    }
}
