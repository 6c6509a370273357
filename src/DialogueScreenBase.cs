/// <summary>
/// A screen that the screen manager opens and closes.
/// </summary>
internal interface DialogueScreenBase
{
    GuiScreens GetGuiScreen();

    bool IsScreenActive();

    OpenResult ShowScreen();

    bool HideScreen();

    bool IsModal();

    void OnVisibilityChanged(bool visible);

    TopBarStyle GetStyle();

    ShortCutMode GetShortCutMode();

    bool UsesBlur();
}
