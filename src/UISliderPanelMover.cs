using UnityEngine;

/// <summary>
/// The panel a slider moves.
/// </summary>
public sealed class UISliderPanelMover : MonoBehaviour
{
}
