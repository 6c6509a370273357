/*
 * OnClick toggles the practice-mode screen through the injected screen manager, passing it a
 * toggle input.
 */
using UnityEngine;

public sealed class EnterPlanetSinglePlayerButton : MonoBehaviour
{
	#region Internal

	[Svelto.IoC.Inject]
	internal GuiScreenManager ScreenNavigator { private get; set; }
	#endregion

	private void OnClick()
	{
        ScreenNavigator.ApplyInput(GuiScreens.PracticeMode, GuiInputType.Toggle);
	}
}
