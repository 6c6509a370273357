using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A node of a robot's connection graph: a group of shapes and the edges that join it to others.
/// </summary>
internal sealed class GraphNode
{
    private readonly NavVertex[] _vertices;
    private readonly List<GraphEdge> _edges = new List<GraphEdge>();

    public GraphNode(NavVertex[] vertices)
    {
        _vertices = vertices;
    }

    public Bounds GetBounds()
    {
        var bounds = new Bounds(_vertices[0].Shape.GetTargetPosition(), Vector3.zero);
        foreach (NavVertex vertex in _vertices)
        {
            bounds.Encapsulate(vertex.Shape.GetTargetPosition());
        }
        return bounds;
    }

    public List<GraphEdge> GetEdges()
    {
        return _edges;
    }

    public void AddEdge(GraphEdge edge)
    {
        _edges.Add(edge);
    }
}
