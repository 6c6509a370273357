using System.Collections.Generic;

/// <summary>
/// What the edge graph of a robot finishes with, and what the actor registry keeps per target.
/// </summary>
internal sealed class TargetRecord
{
    private readonly GraphLeaf _root;
    private readonly Dictionary<int, GraphNode> _nodes;
    private readonly GraphContext _context;

    public TargetRecord(GraphLeaf root, Dictionary<int, GraphNode> nodes, GraphContext context)
    {
        _root = root;
        _nodes = nodes;
        _context = context;
    }
}
