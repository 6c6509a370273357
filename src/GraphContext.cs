/// <summary>
/// Makes the connection points of a robot's graph.
/// </summary>
internal abstract class GraphContext
{
}
