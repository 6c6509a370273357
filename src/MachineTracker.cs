using System.Runtime.CompilerServices;

/// <summary>
/// Tracks registered machines and picks which one receives input and reports progress.
/// </summary>
internal sealed class MachineTracker : MachineTrackerBase, IInjectionAware, IInputComponent, Svelto.Context.IWaitForFrameworkDestruction, Svelto.ES.Legacy.IComponent, Svelto.Ticker.ITickable, Svelto.Ticker.ITickableBase {
	private MachineHandle activeMachine;
	private System.Collections.Generic.Dictionary<MachineHandle, UnityEngine.GameObject> machineObjects;
	private System.Action<MachineUpdateInfo, float> onMachineUpdated;
	private MachineEvents machineEvents;
	private MachineIdGenerator machineIdGenerator;
	private static System.Action<MachineUpdateInfo, float> cachedNoOpMachineUpdate;
	public MachineTracker() {
		this.machineObjects = new System.Collections.Generic.Dictionary<MachineHandle, UnityEngine.GameObject>();
		if (MachineTracker.cachedNoOpMachineUpdate == null) {
			MachineTracker.cachedNoOpMachineUpdate = new System.Action<MachineUpdateInfo, float>(MachineTracker.NoOpMachineUpdate);
		}
		this.onMachineUpdated = MachineTracker.cachedNoOpMachineUpdate;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddUpdateListener(System.Action<MachineUpdateInfo, float> listener) {
		this.onMachineUpdated = (System.Action<MachineUpdateInfo, float>)System.Delegate.Combine(this.onMachineUpdated, listener);
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveUpdateListener(System.Action<MachineUpdateInfo, float> listener) {
		this.onMachineUpdated = (System.Action<MachineUpdateInfo, float>)System.Delegate.Remove(this.onMachineUpdated, listener);
	}
	void IInjectionAware.OnDependenciesInjected() {
		this.MachineEventSource.AddRegisteredListener(new System.Action<UnityEngine.GameObject, MachineInfo, bool>(this.OnMachineRegistered));
	}
	void Svelto.Context.IWaitForFrameworkDestruction.OnFrameworkDestroyed() {
		if (this.MachineEventSource != null) {
			this.MachineEventSource.RemoveRegisteredListener(new System.Action<UnityEngine.GameObject, MachineInfo, bool>(this.OnMachineRegistered));
		}
		foreach (System.Collections.Generic.KeyValuePair<MachineHandle, UnityEngine.GameObject> entry in this.machineObjects) {
			// Each tracked handle gets a final cleanup call on shutdown.
			entry.Key.Release();
		}
	}
	
	[Svelto.IoC.Inject]
	public MachineEvents MachineEventSource {
		private get {
			return this.machineEvents;
		}
		set {
			this.machineEvents = value;
		}
	}
	
	[Svelto.IoC.Inject]
	public MachineIdGenerator MachineIdSource {
		private get {
			return this.machineIdGenerator;
		}
		set {
			this.machineIdGenerator = value;
		}
	}
	public float GetActiveProgress() {
		if (this.activeMachine != null) {
			return this.activeMachine.GetProgress();
		}
		// With no active machine, progress reports as complete.
		return 1f;
	}
	public void HandleCharacterInput(InputCharacterData input) {
		if (this.activeMachine != null) {
			this.activeMachine.HandleInput(input);
		}
	}
	/// <summary>
	/// Keeps the active machine valid. If it is missing or inactive, the first active machine found
	/// in dictionary order takes over. When none is active, the previous choice is kept.
	/// </summary>
	public void Tick(float deltaTime) {
		bool needsNewMachine = true;
		UnityEngine.GameObject gameObject;
		if (this.activeMachine != null && this.machineObjects.TryGetValue(this.activeMachine, out gameObject) && gameObject.activeInHierarchy) {
			needsNewMachine = false;
		}
		if (needsNewMachine) {
			foreach (System.Collections.Generic.KeyValuePair<MachineHandle, UnityEngine.GameObject> entry in this.machineObjects) {
				if (entry.Value.activeInHierarchy) {
					this.activeMachine = entry.Key;
					break;
				}
			}
		}
	}
	private void OnMachineRegistered(UnityEngine.GameObject machineObject, MachineInfo machineInfo, bool isLocal) {
		// Each registration gets a fresh id and shares the current update delegate. Listeners
		// added later do not reach handles that already exist.
		MachineHandle machineHandle = new MachineHandle(machineObject, this.onMachineUpdated, this.MachineIdSource.NextId());
		// A local machine always becomes active, replacing any earlier choice.
		if (isLocal) {
			this.activeMachine = machineHandle;
		}
		this.machineObjects[machineHandle] = machineObject;
	}
	private static void NoOpMachineUpdate(MachineUpdateInfo info, float value) {
	}
}
