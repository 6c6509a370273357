/// <summary>
/// Describes an entity the game's entity factory builds.
/// </summary>
internal abstract class EntityDescriptorInfo
{
}
