using System;

/// <summary>
/// An edge between two nodes of a robot's connection graph. Edges order by the distance between
/// their nodes relative to the whole graph's size, shortest first; ties go by creation order.
/// </summary>
internal sealed class GraphEdge : IComparable<GraphEdge>
{
    private static int _created;

    private readonly int _order = ++_created;
    private readonly BoundsTree _tree;

    public GraphEdge(GraphNode first, GraphNode second, BoundsTree tree)
    {
        First = first;
        Second = second;
        _tree = tree;
    }

    public GraphNode First { get; private set; }

    public GraphNode Second { get; private set; }

    public float GetCost()
    {
        float size = _tree.bounds.size.sqrMagnitude;
        float length = (First.GetBounds().center - Second.GetBounds().center).sqrMagnitude;
        return size > 0f ? length / size : length;
    }

    public int CompareTo(GraphEdge other)
    {
        int byCost = GetCost().CompareTo(other.GetCost());
        return byCost != 0 ? byCost : _order.CompareTo(other._order);
    }
}
