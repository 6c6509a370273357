using UnityEngine;

/// <summary>
/// The loading screen and the message it shows.
/// </summary>
public sealed class GenericLoadingScreen : MonoBehaviour
{
    public UILabel label;

    public string text
    {
        get { return label.text; }
        set { label.text = value; }
    }
}
