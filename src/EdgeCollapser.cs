using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Collapses one edge of a robot's connection graph: its two parts become one group, which takes
/// over their other edges. An edge that would join the group to a part it already reaches is
/// dropped from the graph's queue; every edge it takes over changes cost, so it leaves the queue
/// and is requeued. A group left with no edges is the root of its part of the graph.
/// </summary>
internal sealed class EdgeCollapser : GraphLeaf
{
    private readonly GraphLeaf _first;
    private readonly GraphLeaf _second;
    private readonly Bounds _bounds;
    private readonly List<GraphEdge> _remaining = new List<GraphEdge>();

    public EdgeCollapser(GraphEdge edge, Action<GraphEdge> requeue, Action<GraphEdge> remove)
    {
        _first = edge.First;
        _second = edge.Second;
        _bounds = _first.GetBounds();
        _bounds.Encapsulate(_second.GetBounds());
        TakeOver(_first, edge, requeue, remove);
        if (_second != _first)
        {
            TakeOver(_second, edge, requeue, remove);
        }
    }

    private void TakeOver(GraphLeaf part, GraphEdge collapsed, Action<GraphEdge> requeue, Action<GraphEdge> remove)
    {
        foreach (GraphEdge edge in part.GetEdges())
        {
            if (edge == collapsed)
            {
                continue;
            }
            GraphLeaf other = edge.Other(part);
            remove(edge);
            if (other == _first || other == _second || _remaining.Exists(kept => kept.Other(this) == other))
            {
                other.GetEdges().Remove(edge);
                continue;
            }
            edge.Replace(part, this);
            requeue(edge);
            _remaining.Add(edge);
        }
    }

    public override Bounds GetBounds()
    {
        return _bounds;
    }

    public override List<GraphEdge> GetEdges()
    {
        return _remaining;
    }

    public List<GraphEdge> GetRemainingEdges()
    {
        return _remaining;
    }
}
