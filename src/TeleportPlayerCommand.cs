/// <summary>
/// Teleports a player's machine by dropping its buffs through the teleporter and then hiding the
/// player's root object.
/// </summary>
internal sealed class TeleportPlayerCommand : Svelto.Command.ICommand {
	private ActorIndexer actorIndexer;
	private PlayerSceneRegistry playerSceneRegistry;
	private IPlayerBodyProvider playerBodyProvider;
	private ActorRegistry actorRegistry;
	private TargetEntryCache targetEntryCache;
	private MachineTeleporter machineTeleporter;
	private BaseStatus baseStatus;
	private IMachineTeleportAudio teleportAudio;
	private int playerId = -1;
	public TeleportPlayerCommand(int playerId) {
		this.playerId = playerId;
	}
	
	[Svelto.IoC.Inject]
	internal ActorIndexer PlayerIdLookup {
		private get {
			return this.actorIndexer;
		}
		set {
			this.actorIndexer = value;
		}
	}
	
	[Svelto.IoC.Inject]
	internal PlayerSceneRegistry PlayerViewProvider {
		private get {
			return this.playerSceneRegistry;
		}
		set {
			this.playerSceneRegistry = value;
		}
	}
	
	[Svelto.IoC.Inject]
	internal IPlayerBodyProvider PlayerRigidbodyProvider {
		private get {
			return this.playerBodyProvider;
		}
		set {
			this.playerBodyProvider = value;
		}
	}
	
	[Svelto.IoC.Inject]
	internal ActorRegistry PlayerStateSource {
		private get {
			return this.actorRegistry;
		}
		set {
			this.actorRegistry = value;
		}
	}
	
	[Svelto.IoC.Inject]
	internal TargetEntryCache PlayerMachineRegistry {
		private get {
			return this.targetEntryCache;
		}
		set {
			this.targetEntryCache = value;
		}
	}
	
	[Svelto.IoC.Inject]
	internal MachineTeleporter TeleportService {
		private get {
			return this.machineTeleporter;
		}
		set {
			this.machineTeleporter = value;
		}
	}
	
	[Svelto.IoC.Inject]
	internal BaseStatus PlayerStateChecker {
		private get {
			return this.baseStatus;
		}
		set {
			this.baseStatus = value;
		}
	}
	
	[Svelto.IoC.Inject]
	internal IMachineTeleportAudio TeleportAudio {
		private get {
			return this.teleportAudio;
		}
		set {
			this.teleportAudio = value;
		}
	}
	public void Execute() {
		this.TeleportPlayer(this.playerId);
	}
	private void TeleportPlayer(int playerId) {
		// The network player id is mapped to a local index, and every lookup below takes that
		// index, the teleporter's too.
		int playerIndex = this.PlayerIdLookup.GetMachineId(TargetType.Player, playerId);
		UnityEngine.Rigidbody rigidbody = this.PlayerRigidbodyProvider.GetRigidbody(TargetType.Player, playerIndex);
		UnityEngine.Transform transform = this.PlayerViewProvider.GetGameObject(TargetType.Player, playerIndex).transform;
		UnityEngine.Transform rootTransform = PlayerRootLocator.GetRoot(transform).transform;
		PlayerMachineSet machineSet = this.PlayerMachineRegistry.Get(TargetType.Player, playerIndex);
		System.Collections.Generic.HashSet<BuffEntity> hashSet = machineSet.GetCubes();
		// The teleporter is only called when buffs exist. Deactivation still happens when the set
		// is empty.
		if (hashSet.Count > 0) {
			Svelto.DataStructures.FasterList<BuffEntity> fasterList = new Svelto.DataStructures.FasterList<BuffEntity>(hashSet.Count);
			// The buff set is copied into a list, so the teleporter works on a snapshot and not on
			// the live set.
			fasterList.AddRange(System.Linq.Enumerable.ToArray<BuffEntity>(hashSet));
			this.TeleportService.Teleport(fasterList, rigidbody, TargetType.Player, playerIndex);
		}
		// The root object is deactivated last. The rigidbody and transforms are resolved before
		// this while they are still active.
		rootTransform.gameObject.SetActive(false);
	}
}
