using UnityEngine;

/// <summary>
/// Scrolls a slider with the mouse wheel, by its speed a step.
/// </summary>
public sealed class UISliderMouseWheelScroller : MonoBehaviour
{
    public float scrollSpeed = 1f;
}
