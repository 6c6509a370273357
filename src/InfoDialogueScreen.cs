using System.Runtime.CompilerServices;

/// <summary>
/// Info screen that shows the last error given to ShowError. It blocks keyboard shortcuts and
/// ignores the back button.
/// </summary>
internal sealed class InfoDialogueScreen : DialogueScreenBase, Svelto.ES.Legacy.IComponent {
	private GenericInfoDialogue infoDialogue;
	private GenericErrorData errorData;
	private GuiScreenManager guiScreenManager;
	public InfoDialogueScreen() {
	}
	public OpenResult TryOpen() {
		// Opening fails until an error has been set. After that, the last error reopens on every
		// attempt.
		if (this.errorData != null) {
			this.infoDialogue.Open(this.errorData);
			return OpenResult.OK;
		}
		return OpenResult.FAILED;
	}
	public bool CloseDialogue() {
		this.infoDialogue.Close();
		return true;
	}
	public bool IsDialogueOpen() {
		return !(this.infoDialogue == null) && this.infoDialogue.isOpen;
	}
	[SpecialName]
	public GuiScreens GetScreenType() {
		return GuiScreens.Info;
	}
	[SpecialName]
	public TopBarStyle GetTopBarStyle() {
		return TopBarStyle.OffScreen;
	}
	[SpecialName]
	public ShortCutMode GetShortCutMode() {
		return ShortCutMode.NoKeyboardInputAllowed;
	}
	[SpecialName]
	public bool __n6829f075edec1713656aee26() {
		return true;
	}
	[SpecialName]
	public bool CloseOnBackPressed() {
		return false;
	}
	public void OnFocusChanged(bool focused) {
	}
	
	[Svelto.IoC.Inject]
	internal GuiScreenManager GuiScreenProvider {
		private get {
			return this.guiScreenManager;
		}
		set {
			this.guiScreenManager = value;
		}
	}
	internal void SetInfoDialogue(GenericInfoDialogue dialogue) {
		this.infoDialogue = dialogue;
	}
	public void ShowError(GenericErrorData error) {
		this.errorData = error;
		this.GuiScreenProvider.ApplyInput(GuiScreens.Info, GuiInputType.Show);
	}
}
