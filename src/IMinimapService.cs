using UnityEngine;

/// <summary>
/// The minimap's level corners and texture.
/// </summary>
internal interface IMinimapService
{
    void SetBounds(Vector3 bottomRight, Vector3 topLeft);
    void SetTexture(Texture texture);
}
