using Svelto.ES.Legacy;

/// <summary>
/// The local player's base in a battle. It observes the input system beside the pause menu; it is
/// no screen of its own, so it is never shown and hides at once.
/// </summary>
internal class PlayerBase : IComponent, DialogueScreenBase
{
    public GuiScreens GetGuiScreen() => GuiScreens.None;

    public bool IsScreenActive() => false;

    public OpenResult ShowScreen() => OpenResult.FAILED;

    public bool HideScreen() => true;

    public bool IsModal() => false;

    public void OnVisibilityChanged(bool visible)
    {
    }

    public TopBarStyle GetStyle() => TopBarStyle.OffScreen;

    public ShortCutMode GetShortCutMode() => ShortCutMode.AllShortCuts;

    public bool UsesBlur() => false;
}
