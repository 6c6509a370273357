using UnityEngine;

/// <summary>
/// The social panel: friends and platoon.
/// </summary>
internal sealed class Social : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public bool IsActive()
    {
        return gameObject.activeSelf;
    }
}
