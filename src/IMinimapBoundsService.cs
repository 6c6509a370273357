using UnityEngine;

/// <summary>
/// The corner objects of the level the minimap shows.
/// </summary>
internal interface IMinimapBoundsService
{
    void UpdateMinimap(Transform bottomRight, Transform topLeft);
}
