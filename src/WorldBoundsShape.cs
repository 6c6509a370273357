using UnityEngine;

/// <summary>
/// The shape of a collider taken as the box of its world bounds: its size, and its centre
/// relative to the root of its cube.
/// </summary>
internal class WorldBoundsShape : BoxShape
{
    private readonly Vector3 _size;
    private readonly Vector3 _position;

    public WorldBoundsShape(Collider collider)
    {
        Bounds bounds = collider.bounds;
        _size = bounds.size;
        _position = bounds.center - PlayerRootLocator.GetRootTransform(collider.transform).position;
    }

    public Vector3 GetPosition()
    {
        return _position;
    }

    public Vector3 GetSize()
    {
        return _size;
    }
}
