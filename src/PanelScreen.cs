using UnityEngine;

/// <summary>
/// A screen that is one panel of the scene, with its settings set in the inspector: opening shows
/// the panel and closing hides it.
/// </summary>
internal sealed class PanelScreen : MonoBehaviour, DialogueScreenBase
{
    public GuiScreens screen;
    public TopBarStyle style;
    public ShortCutMode shortCutMode;
    public bool modal;
    public bool blur;

    public GuiScreens GetGuiScreen()
    {
        return screen;
    }

    public bool IsScreenActive()
    {
        return gameObject.activeSelf;
    }

    public OpenResult ShowScreen()
    {
        gameObject.SetActive(true);
        return OpenResult.Opened;
    }

    public bool HideScreen()
    {
        gameObject.SetActive(false);
        return true;
    }

    public bool IsModal()
    {
        return modal;
    }

    public void OnVisibilityChanged(bool visible)
    {
    }

    public TopBarStyle GetStyle()
    {
        return style;
    }

    public ShortCutMode GetShortCutMode()
    {
        return shortCutMode;
    }

    public bool UsesBlur()
    {
        return blur;
    }
}
