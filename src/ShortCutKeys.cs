using Svelto.IoC;
using UnityEngine;

/// <summary>
/// Hands each shortcut key pressed to the screen manager, as the screen its entry names.
/// </summary>
internal sealed class ShortCutKeys : MonoBehaviour
{
    public KeyCode[] keys;
    public GuiScreens[] screens;

    [Inject]
    internal GuiScreenManager ScreenNavigator { private get; set; }

    private void Update()
    {
        for (int i = 0; i < keys.Length; i++)
        {
            if (Input.GetKeyDown(keys[i]))
            {
                ScreenNavigator.HandleShortCut(screens[i]);
            }
        }
    }
}
