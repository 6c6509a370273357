using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A part of a robot's connection graph while it is collapsed: a cube's node, or a group of parts
/// joined by a collapsed edge. Each part knows its bounds and the edges that still join it to
/// others.
/// </summary>
internal abstract class GraphLeaf
{
    public abstract Bounds GetBounds();

    public abstract List<GraphEdge> GetEdges();
}
