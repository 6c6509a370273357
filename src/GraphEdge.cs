using System;

/// <summary>
/// An edge between two parts of a robot's connection graph. Edges order by the distance between
/// their parts relative to the whole graph's size, shortest first; ties go by creation order.
/// </summary>
internal sealed class GraphEdge : IComparable<GraphEdge>
{
    private static int _created;

    private readonly int _order = ++_created;
    private readonly BoundsTree _tree;

    public GraphEdge(GraphLeaf first, GraphLeaf second, BoundsTree tree)
    {
        First = first;
        Second = second;
        _tree = tree;
    }

    public GraphLeaf First { get; private set; }

    public GraphLeaf Second { get; private set; }

    public GraphLeaf Other(GraphLeaf end)
    {
        return end == First ? Second : First;
    }

    /// <summary>
    /// Moves the end at one part to another. The cost changes, so a queued edge must leave the
    /// queue first.
    /// </summary>
    public void Replace(GraphLeaf end, GraphLeaf part)
    {
        if (First == end)
        {
            First = part;
        }
        if (Second == end)
        {
            Second = part;
        }
    }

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
