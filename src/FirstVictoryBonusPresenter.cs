/// <summary>
/// Shows the first-victory banner only in build mode. Once a level is reached, the mega variant
/// replaces the normal one.
/// </summary>
internal sealed class FirstVictoryBonusPresenter : IInjectionAware, Svelto.Context.IWaitForFrameworkDestruction {
	private FirstVictoryBonusView normalBonusView;
	private FirstVictoryBonusView megaBonusView;
	private bool megaUnlocked;
	private BuildModeEventSource buildModeEventSource;
	private GuiScreenManager guiScreenManager;
	private ViewStateService viewStateService;
	private GameplayEventSource gameplayEventSource;
	private LevelUnlockTracker levelUnlockTracker;
	private PlayerEventSource playerEventSource;
	void IInjectionAware.OnDependenciesInjected() {
		this.ProgressionEvents.AddLevelListener(new System.Action<uint>(this.OnLevelReached));
		this.BuildModeEvents.AddEditStartedListener(new System.Action(this.HideBonusView));
		this.BuildModeEvents.AddEditEndedListener(new System.Action(this.RefreshBonusView));
		this.GameplayEvents.AddFirstCoverListener(new System.Action(this.HideBonusView));
		this.GameplayEvents.AddSecondCoverListener(new System.Action(this.HideBonusView));
		this.GameplayEvents.AddUncoverListener(new System.Action(this.RefreshBonusView));
		this.GuiScreenProvider.AddChangeListener(new System.Action(this.RefreshBonusView));
		this.PlayerEvents.AddPlayerEventListener(new System.Action<PlayerEventData>(this.OnPlayerEvent));
	}
	void Svelto.Context.IWaitForFrameworkDestruction.OnFrameworkDestroyed() {
		this.ProgressionEvents.RemoveLevelListener(new System.Action<uint>(this.OnLevelReached));
		this.BuildModeEvents.RemoveEditStartedListener(new System.Action(this.HideBonusView));
		this.BuildModeEvents.RemoveEditEndedListener(new System.Action(this.RefreshBonusView));
		this.GameplayEvents.RemoveFirstCoverListener(new System.Action(this.HideBonusView));
		this.GameplayEvents.RemoveSecondCoverListener(new System.Action(this.HideBonusView));
		this.GameplayEvents.RemoveUncoverListener(new System.Action(this.RefreshBonusView));
		this.GuiScreenProvider.RemoveChangeListener(new System.Action(this.RefreshBonusView));
		this.PlayerEvents.RemovePlayerEventListener(new System.Action<PlayerEventData>(this.OnPlayerEvent));
	}
	
	[Svelto.IoC.Inject]
	internal BuildModeEventSource BuildModeEvents {
		private get {
			return this.buildModeEventSource;
		}
		set {
			this.buildModeEventSource = value;
		}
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
	
	[Svelto.IoC.Inject]
	internal ViewStateService ViewStateController {
		private get {
			return this.viewStateService;
		}
		set {
			this.viewStateService = value;
		}
	}
	
	[Svelto.IoC.Inject]
	internal GameplayEventSource GameplayEvents {
		private get {
			return this.gameplayEventSource;
		}
		set {
			this.gameplayEventSource = value;
		}
	}
	
	[Svelto.IoC.Inject]
	internal LevelUnlockTracker ProgressionEvents {
		private get {
			return this.levelUnlockTracker;
		}
		set {
			this.levelUnlockTracker = value;
		}
	}
	
	[Svelto.IoC.Inject]
	internal PlayerEventSource PlayerEvents {
		private get {
			return this.playerEventSource;
		}
		set {
			this.playerEventSource = value;
		}
	}
	/// <summary>
	/// One view of each kind is kept, and a later registration replaces the earlier one.
	/// </summary>
	public void RegisterBonusView(FirstVictoryBonusView view) {
		if (view.isMega) {
			this.megaBonusView = view;
			return;
		}
		this.normalBonusView = view;
	}
	private void OnLevelReached(uint level) {
		this.HideBonusView();
		// This is one-way: any level event switches to the mega view for good.
		this.megaUnlocked = true;
		this.RefreshBonusView();
	}
	private void HideBonusView() {
		// This throws if the active view has not been registered.
		this.GetActiveBonusView().Hide();
	}
	private void RefreshBonusView() {
		this.ViewStateController.RunViewUpdate(delegate
		{
			// Shown only on the build-mode screen, when no build-mode edit is under way and the view
			// state permits. Any other case hides it.
			if (this.GuiScreenProvider.GetPersistentScreen() == GuiScreens.BuildMode && !this.BuildModeEvents.IsEditing() && this.ViewStateController.AreBannersAllowed()) {
				this.GetActiveBonusView().Show();
				return;
			}
			this.GetActiveBonusView().Hide();
		});
	}
	private void OnPlayerEvent(PlayerEventData eventData) {
		this.HideBonusView();
	}
	private FirstVictoryBonusView GetActiveBonusView() {
		if (this.megaUnlocked) {
			return this.megaBonusView;
		}
		return this.normalBonusView;
	}
}
