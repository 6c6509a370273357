using UnityEngine;

/// <summary>
/// Holds the level's minimap: its corners, their objects and its texture.
/// </summary>
internal sealed class MinimapService : IMinimapService, IMinimapBoundsService
{
    public Vector3 bottomRight { get; private set; }
    public Vector3 topLeft { get; private set; }
    public Texture texture { get; private set; }
    public Transform bottomRightObject { get; private set; }
    public Transform topLeftObject { get; private set; }

    public void SetBounds(Vector3 bottomRight, Vector3 topLeft)
    {
        this.bottomRight = bottomRight;
        this.topLeft = topLeft;
        Utility.Console.Log("Minimap bounds " + bottomRight + " to " + topLeft);
    }

    public void SetTexture(Texture texture)
    {
        this.texture = texture;
    }

    public void UpdateMinimap(Transform bottomRight, Transform topLeft)
    {
        bottomRightObject = bottomRight;
        topLeftObject = topLeft;
    }
}
