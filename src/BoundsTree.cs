using UnityEngine;

/// <summary>
/// The bounds that cover every node of a robot's connection graph.
/// </summary>
internal sealed class BoundsTree
{
    public Bounds bounds;
}
