using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A node of a robot's connection graph: the collider shapes of one cube and the edges that join
/// it to others.
/// </summary>
internal sealed class GraphNode : GraphLeaf
{
    private readonly NavVertex[] _vertices;
    private readonly List<GraphEdge> _edges = new List<GraphEdge>();

    public GraphNode(NavVertex[] vertices)
    {
        _vertices = vertices;
    }

    /// <summary>
    /// The world bounds of the cube's colliders.
    /// </summary>
    public override Bounds GetBounds()
    {
        Bounds bounds = _vertices[0].WorldBounds;
        foreach (NavVertex vertex in _vertices)
        {
            bounds.Encapsulate(vertex.WorldBounds);
        }
        return bounds;
    }

    public override List<GraphEdge> GetEdges()
    {
        return _edges;
    }

    public void AddEdge(GraphEdge edge)
    {
        _edges.Add(edge);
    }
}
