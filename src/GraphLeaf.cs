/// <summary>
/// A leaf of a robot's connection graph.
/// </summary>
internal abstract class GraphLeaf
{
}
