using System.Runtime.CompilerServices;

/// <summary>
/// Handles the mirror toggle and the mirror-line offset in edit mode. Listeners are told the mirror
/// is on only while the cursor is locked.
/// </summary>
internal sealed class MirrorEditingInput : EditingInputBase, IInjectionAware, IInputComponent, Svelto.ES.Legacy.IComponent {
	private bool mirrorEnabled;
	private bool cursorLocked;
	private int mirrorOffset;
	private int halfStep;
	private System.Action<bool> onMirrorChanged;
	private System.Action<int, int> onOffsetChanged;
	private ICursorMode cursorMode;
	private PlayerMachineSet viewportProvider;
	private static System.Action<int, int> cachedNoOpOffsetChanged;
	public MirrorEditingInput() {
		// The cursor starts out locked, so the mirror can be toggled before any mode switch event
		// arrives.
		this.cursorLocked = true;
		// No-op defaults let listeners be invoked without null checks.
		this.onMirrorChanged = delegate(bool enabled) {
		};
		object obj;
		if ((obj = MirrorEditingInput.cachedNoOpOffsetChanged) == null) {
			obj = (MirrorEditingInput.cachedNoOpOffsetChanged = new System.Action<int, int>(MirrorEditingInput.NoOpOffsetChanged));
		}
		this.onOffsetChanged = (System.Action<int, int>)obj;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddMirrorChangedListener(System.Action<bool> listener) {
		this.onMirrorChanged += listener;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveMirrorChangedListener(System.Action<bool> listener) {
		this.onMirrorChanged -= listener;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddOffsetChangedListener(System.Action<int, int> listener) {
		this.onOffsetChanged += listener;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveOffsetChangedListener(System.Action<int, int> listener) {
		this.onOffsetChanged -= listener;
	}
	void IInjectionAware.OnDependenciesInjected() {
		this.CursorModeService.OnSwitch += new System.Action<Mode>(this.OnCursorModeSwitched);
	}
	[Svelto.IoC.Inject]
	public ICursorMode CursorModeService {
		private get {
			return this.cursorMode;
		}
		set {
			this.cursorMode = value;
		}
	}
	
	[Svelto.IoC.Inject]
	public PlayerMachineSet ViewportProvider {
		private get {
			return this.viewportProvider;
		}
		set {
			this.viewportProvider = value;
		}
	}
	private void OnCursorModeSwitched(Mode mode) {
		this.cursorLocked = (mode == Mode.Lock);
		// A cursor unlock reports the mirror as off but keeps mirrorEnabled. Locking again
		// restores the reported state.
		this.onMirrorChanged(this.mirrorEnabled && this.cursorLocked);
	}
	public void HandleEditingInput(InputEditingData input) {
		if (this.cursorLocked && input[EditingInputAxis.MIRROR_MODE] == 1f) {
			this.ToggleMirror();
		}
		if (this.mirrorEnabled) {
			// Inputs within ±0.5 of zero are ignored, and one step is taken per call.
			if (input[EditingInputAxis.MOVE_MIRROR_LINE] > 0.5f) {
				this.MoveMirrorLine(1);
				return;
			}
			if (input[EditingInputAxis.MOVE_MIRROR_LINE] < -0.5f) {
				this.MoveMirrorLine(-1);
			}
		}
	}
	public bool IsMirrorEnabled() {
		return this.mirrorEnabled;
	}
	private void ToggleMirror() {
		if (!this.cursorLocked) {
			return;
		}
		Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonSelect));
		this.mirrorEnabled = !this.mirrorEnabled;
		this.onMirrorChanged(this.mirrorEnabled && this.cursorLocked);
	}
	/// <summary>
	/// The line moves in half steps. From 0, a press sets halfStep to ±1. A second press the same
	/// way adds a whole unit to the offset and resets halfStep, while the opposite press just
	/// returns to 0. For example, +1,+1 gives offset 1, halfStep 0.
	/// </summary>
	private void MoveMirrorLine(int direction) {
		Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonHover));
		if (this.halfStep == 0) {
			this.halfStep += direction;
		} else {
			if (UnityEngine.Mathf.Sign(this.halfStep) == UnityEngine.Mathf.Sign(direction)) {
				this.mirrorOffset += direction;
			}
			this.halfStep = 0;
		}
		// The offset is clamped to half the grid width on each side. A width of 9 gives ±4 through
		// integer division.
		int limit = this.ViewportProvider.GetGridSize().x / 2;
		this.mirrorOffset = UnityEngine.Mathf.Clamp(this.mirrorOffset, -limit, limit);
		this.onOffsetChanged(this.mirrorOffset, this.halfStep);
	}
	private static void NoOpOffsetChanged(int offset, int step) {
	}
}
