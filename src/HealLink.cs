using System.Collections.Generic;
using Svelto.DataStructures;

/// <summary>
/// A cube's node in a robot's connection graph: the cube, the node it was reached from when the
/// robot was built, and the nodes of the cubes joined to it.
/// </summary>
internal sealed class HealLink
{
    private readonly FasterList<HealLink> _children = new FasterList<HealLink>();
    private readonly Dictionary<HealLink, ConnectionPoint> _points = new Dictionary<HealLink, ConnectionPoint>();
    private BuffEntity _target;
    private HealLink _parent;

    public bool wty;

    public void SetTarget(BuffEntity target)
    {
        _target = target;
    }

    public BuffEntity GetTarget()
    {
        return _target;
    }

    /// <summary>
    /// The connection points of the cube's type.
    /// </summary>
    public List<ConnectionPoint> GetConnectionPoints()
    {
        return _target.GetCube().connectionPoints;
    }

    public void SetParent(HealLink parent)
    {
        _parent = parent;
    }

    /// <summary>
    /// Joins the node of another cube, found through one of this cube's connection points; a node
    /// is joined once.
    /// </summary>
    public void Join(HealLink joined, ConnectionPoint point)
    {
        if (!_children.Contains(joined))
        {
            _children.Add(joined);
            _points[joined] = point;
        }
    }

    /// <summary>
    /// The connection point a joined node was found through.
    /// </summary>
    public ConnectionPoint GetConnectionPoint(HealLink joined)
    {
        return _points[joined];
    }

    public FasterList<HealLink> GetChildren()
    {
        return _children;
    }
}
