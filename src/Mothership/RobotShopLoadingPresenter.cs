/*
 * Shows one shared loading screen for any number of overlapping loads and blocks keyboard
 * shortcuts while it is visible. A counter tracks open loads, so each NotifyLoading must be
 * matched by exactly one NotifyLoadingDone.
 */
using Svelto.IoC;
using Svelto.Factories;
using UnityEngine;

namespace Mothership
{
	public class RobotShopLoadingPresenter
	{
		[Inject]
		internal GuiScreenManager ShortcutService { private get; set; }

		[Inject]
		internal IGameObjectFactory LoadingFactory { private get; set; }

		int referenceCounter;
		UnityEngine.GameObject loadingScreenInstance;

		//--------------------------------------------------------------------------------------------------------
		public void NotifyLoading()
		{
			// Pop-up loading screen
			if(loadingScreenInstance == null)
			{
				// Built once on first use and then reused. It starts inactive, so it appears only
				// through the SetActive(true) call below.
				loadingScreenInstance = LoadingFactory.Build(ResourcesUtils.Strings.INTERFACE_SCREENS_LOADINGSCREEN);
				loadingScreenInstance.name = "RobotShopPopUpLoadingScreen";
				loadingScreenInstance.SetActive(false);
				loadingScreenInstance.GetComponent<GenericLoadingScreen>().text = ScriptLocalization.LOADING;
			}
			referenceCounter++;
			loadingScreenInstance.SetActive(true);
			ShortcutService.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
		}

		//--------------------------------------------------------------------------------------------------------
		public void NotifyLoadingDone()
		{
			referenceCounter--;
			// Only the last of several overlapping loads hides the screen and restores all
			// shortcuts.
			if(referenceCounter == 0)
			{
				loadingScreenInstance.SetActive(false);
				ShortcutService.SetShortCutMode(ShortCutMode.AllShortCuts);
			}
		}
	}
}
