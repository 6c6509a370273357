using Svelto.IoC;
using UnityEngine;

/// <summary>
/// Hands each shortcut key pressed to the screen manager, as the screen its entry names, unless
/// the open screen allows no keyboard input.
/// </summary>
internal sealed class ShortCutKeys : MonoBehaviour
{
    public KeyCode[] keys;
    public GuiScreens[] screens;

    [Inject]
    internal GuiScreenManager ScreenNavigator { private get; set; }

    private void Update()
    {
        // A screen or a wait that takes the keyboard leaves every shortcut key unhandled.
        if (ScreenNavigator.GetShortCutMode() == ShortCutMode.NoKeyboardInputAllowed)
        {
            return;
        }
        for (int i = 0; i < keys.Length; i++)
        {
            if (Input.GetKeyDown(keys[i]))
            {
                ScreenNavigator.HandleShortCut(screens[i]);
            }
        }
    }
}
