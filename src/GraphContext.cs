/// <summary>
/// The context a robot's connection graph is built in, handed on to the record it finishes with.
/// </summary>
internal sealed class GraphContext
{
}
