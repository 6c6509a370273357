/// <summary>
/// Base of a table that binds listener interfaces to the classes built for them.
/// </summary>
internal abstract class ContainerBindings
{
}
