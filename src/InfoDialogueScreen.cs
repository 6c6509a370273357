/// <summary>
/// Info screen that shows the last error given to ShowError. It blocks keyboard shortcuts and
/// ignores the back button.
/// </summary>
internal sealed class InfoDialogueScreen : DialogueScreenBase, Svelto.ES.Legacy.IComponent {
	private GenericErrorDialogue infoDialogue;
	private GenericErrorData errorData;
	private GuiScreenManager guiScreenManager;
	public InfoDialogueScreen() {
	}
	public OpenResult ShowScreen() {
		// Opening fails until an error has been set. After that, the last error reopens on every
		// attempt.
		if (this.errorData != null) {
			this.infoDialogue.Open(this.errorData);
			return OpenResult.Opened;
		}
		return OpenResult.FAILED;
	}
	public bool HideScreen() {
		this.infoDialogue.Close();
		return true;
	}
	public bool IsScreenActive() {
		return !(this.infoDialogue == null) && this.infoDialogue.isOpen;
	}
	public GuiScreens GetGuiScreen() {
		return GuiScreens.Info;
	}
	public TopBarStyle GetStyle() {
		return TopBarStyle.OffScreen;
	}
	public ShortCutMode GetShortCutMode() {
		return ShortCutMode.NoKeyboardInputAllowed;
	}
	public bool UsesBlur() {
		return true;
	}
	public bool IsModal() {
		return false;
	}
	public void OnVisibilityChanged(bool focused) {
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
	internal void SetInfoDialogue(GenericErrorDialogue dialogue) {
		this.infoDialogue = dialogue;
	}
	public void ShowError(GenericErrorData error) {
		// Its OK button closes the screen first, which brings back the screen it opened over.
		System.Action onOk = error.onOkClicked;
		error.onOkClicked = delegate {
			this.GuiScreenProvider.ApplyInput(GuiScreens.Info, GuiInputType.Hide);
			if (onOk != null) {
				onOk();
			}
		};
		this.errorData = error;
		this.GuiScreenProvider.ApplyInput(GuiScreens.Info, GuiInputType.Show);
	}
}
