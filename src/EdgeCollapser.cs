using System;
using System.Collections.Generic;

/// <summary>
/// Collapses one edge of a robot's connection graph: the edge leaves its two nodes, and the other
/// edges of those nodes remain to be collapsed. The callbacks requeue an edge or drop it from the
/// graph's queue.
/// </summary>
internal sealed class EdgeCollapser : GraphLeaf
{
    private readonly GraphEdge _edge;
    private readonly Action<GraphEdge> _requeue;
    private readonly Action<GraphEdge> _remove;
    private readonly List<GraphEdge> _remaining = new List<GraphEdge>();

    public EdgeCollapser(GraphEdge edge, Action<GraphEdge> requeue, Action<GraphEdge> remove)
    {
        _edge = edge;
        _requeue = requeue;
        _remove = remove;
        edge.First.GetEdges().Remove(edge);
        edge.Second.GetEdges().Remove(edge);
        _remaining.AddRange(edge.First.GetEdges());
        foreach (GraphEdge other in edge.Second.GetEdges())
        {
            if (!_remaining.Contains(other))
            {
                _remaining.Add(other);
            }
        }
    }

    public List<GraphEdge> GetRemainingEdges()
    {
        return _remaining;
    }
}
