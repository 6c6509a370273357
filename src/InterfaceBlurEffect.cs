using UnityEngine;

/// <summary>
/// The blur drawn behind the GUI; it is on while the component is enabled.
/// </summary>
internal sealed class InterfaceBlurEffect : MonoBehaviour
{
    public void EnableEffects(bool enabled)
    {
        this.enabled = enabled;
    }
}
