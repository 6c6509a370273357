using System;
using System.IO;
using System.Collections.Generic;
using ExitGames.Client.Photon;

internal sealed class StatUpdateMessage : SerializableBase {
    private int playerId;

    private InGameStatId statId;

    private uint statValue;

    private uint timestamp;

    /// <summary>
    /// The arguments are the playerId, statId, value and timestamp, in that order.
    /// </summary>
    public StatUpdateMessage(int playerId, InGameStatId statId, uint value, uint timestamp) {
        this.Initialize(playerId, statId, value, timestamp);
    }
    /// <summary>
    /// The base constructor is handed the bytes, so the fields are expected to be filled by a
    /// Deserialize call made from there.
    /// </summary>
    public StatUpdateMessage(byte[] bytes) : base(bytes) {
    }
    public int GetPlayerId() {
        return this.playerId;
    }
    private void SetPlayerId(int value) {
        this.playerId = value;
    }
    public InGameStatId GetStatId() {
        return this.statId;
    }
    private void SetStatId(InGameStatId value) {
        this.statId = value;
    }
    public uint GetValue() {
        return this.statValue;
    }
    private void SetValue(uint value) {
        this.statValue = value;
    }
    public uint GetTimestamp() {
        return this.timestamp;
    }
    private void SetTimestamp(uint value) {
        this.timestamp = value;
    }
    /// <summary>
    /// Sets the playerId, statId, value and timestamp, in that order.
    /// </summary>
    public void Initialize(int playerId, InGameStatId statId, uint value, uint timestamp) {
        this.SetPlayerId(playerId);
        this.SetStatId(statId);
        this.SetValue(value);
        this.SetTimestamp(timestamp);
    }
    public override byte[] Serialize() {
        MemoryStream memoryStream = new MemoryStream();
        byte[] result;
        try {
            BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
            try {
                // Wire layout is playerId as one byte, statId as one byte, then value and
                // timestamp as 4-byte uints, 10 bytes in all. Convert.ToByte throws
                // OverflowException for a playerId outside 0..255, so ids must fit a byte.
                binaryWriter.Write(Convert.ToByte(this.GetPlayerId()));
                // Goes through uint so Convert.ToByte range-checks the enum value. A stat id above
                // 255 throws here rather than being truncated.
                binaryWriter.Write(Convert.ToByte((uint) this.GetStatId()));
                binaryWriter.Write(this.GetValue());
                binaryWriter.Write(this.GetTimestamp());
                // ToArray copies only the written length, 10 bytes, before the writer and stream
                // are disposed.
                result = memoryStream.ToArray();
            } finally {
                if (binaryWriter != null) {
                    binaryWriter.Dispose();
                }
            }
        } finally {
            if (memoryStream != null) {
                memoryStream.Dispose();
            }
        }
        return result;
    }
    public override void Deserialize(byte[] bytes) {
        MemoryStream memoryStream = new MemoryStream(bytes);
        try {
            BinaryReader binaryReader = new BinaryReader(memoryStream);
            try {
                // Inverse of Serialize: reads two single bytes, then two little-endian uint32s, 10
                // bytes in total. A shorter array makes ReadByte or ReadUInt32 throw
                // EndOfStreamException, and any bytes past the tenth are ignored.
                this.SetPlayerId(Convert.ToInt32(binaryReader.ReadByte()));
                this.SetStatId((InGameStatId) Convert.ToUInt32(binaryReader.ReadByte()));
                this.SetValue(binaryReader.ReadUInt32());
                this.SetTimestamp(binaryReader.ReadUInt32());
            } finally {
                if (binaryReader != null) {
                    binaryReader.Dispose();
                }
            }
        } finally {
            if (memoryStream != null) {
                memoryStream.Dispose();
            }
        }
    }
}
internal sealed class WorldMarker {
    public UnityEngine.Transform anchorTransform;

    public UISprite iconSprite;

    public UnityEngine.Vector3 offset;

    public WorldMarker(UnityEngine.Transform wayfinderRect, UISprite wayfinderIcon, UnityEngine.Vector3 wayfinderPosition) {
        this.anchorTransform = wayfinderRect;
        this.iconSprite = wayfinderIcon;
        this.offset = wayfinderPosition;
    }
}
internal sealed class ActorRegistry {
    /// <summary>
    /// Records are keyed first by target type and then by index. The inner dictionary for a type is
    /// created the first time that type is registered.
    /// </summary>
    private Dictionary<TargetType, Dictionary<int, TargetRecord>> records = new Dictionary<TargetType, Dictionary<int, TargetRecord>>();

    public ActorRegistry() {
    }
    public void Register(TargetType type, int index, TargetRecord controller) {
        if (!this.records.ContainsKey(type)) {
            this.records[type] = new Dictionary<int, TargetRecord>();
        }
        // Dictionary.Add throws ArgumentException when the same index is registered twice for one
        // type.
        this.records[type].Add(index, controller);
    }
    public void Unregister(TargetType type, int index) {
        // Throws KeyNotFoundException if this type was never registered. A missing index inside a
        // known type is a silent no-op.
        this.records[type].Remove(index);
    }
    public TargetRecord Lookup(TargetType type, int index) {
        // Throws KeyNotFoundException when either the type or the index is unknown.
        return this.records[type][index];
    }
}
internal sealed class WeaponFireController {
    /// <summary>
    /// Starts with a no-op handler so invoking the delegate never hits null, even with no
    /// subscribers. Removing every listener leaves the no-op in place.
    /// </summary>
    private System.Action<BeamSource, ShotInfo, UnityEngine.Vector3> beamListeners = new System.Action<BeamSource, ShotInfo, UnityEngine.Vector3>(WeaponFireController.IgnoreBeam);

    private System.Action<ImpactSource, UnityEngine.Vector3, TargetType> impactListeners = new System.Action<ImpactSource, UnityEngine.Vector3, TargetType>(WeaponFireController.IgnoreImpact);

    private IPlayerValidator allianceService;

    private TargetEntryCache shipRepository;

    private BaseStatus baseStatusLookup;

    private LoadoutCatalog loadouts;

    private IPlayerBodyProvider bodyProvider;

    private ObjectPool objectFactory;

    private ActorIndexer actorIndex;

    public WeaponFireController() {
    }
    /// <summary>
    /// Synchronized locks on this instance, so concurrent Combine and Remove calls cannot lose a
    /// subscription. Invocations elsewhere read the field without that lock.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddBeamListener(System.Action<BeamSource, ShotInfo, UnityEngine.Vector3> listener) {
        this.beamListeners = (System.Action<BeamSource, ShotInfo, UnityEngine.Vector3>) System.Delegate.Combine(this.beamListeners, listener);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveBeamListener(System.Action<BeamSource, ShotInfo, UnityEngine.Vector3> listener) {
        this.beamListeners = (System.Action<BeamSource, ShotInfo, UnityEngine.Vector3>) System.Delegate.Remove(this.beamListeners, listener);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddImpactListener(System.Action<ImpactSource, UnityEngine.Vector3, TargetType> listener) {
        this.impactListeners = (System.Action<ImpactSource, UnityEngine.Vector3, TargetType>) System.Delegate.Combine(this.impactListeners, listener);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveImpactListener(System.Action<ImpactSource, UnityEngine.Vector3, TargetType> listener) {
        this.impactListeners = (System.Action<ImpactSource, UnityEngine.Vector3, TargetType>) System.Delegate.Remove(this.impactListeners, listener);
    }
    [Svelto.IoC.Inject]
    internal IPlayerValidator AllianceService {
        private get {
            return this.allianceService;
        }
        set {
            this.allianceService = value;
        }
    }
    [Svelto.IoC.Inject]
    internal TargetEntryCache ShipRepository {
        private get {
            return this.shipRepository;
        }
        set {
            this.shipRepository = value;
        }
    }
    [Svelto.IoC.Inject]
    internal BaseStatus BaseStatusLookup {
        private get {
            return this.baseStatusLookup;
        }
        set {
            this.baseStatusLookup = value;
        }
    }
    [Svelto.IoC.Inject]
    internal LoadoutCatalog Loadouts {
        private get {
            return this.loadouts;
        }
        set {
            this.loadouts = value;
        }
    }
    [Svelto.IoC.Inject]
    internal IPlayerBodyProvider BodyProvider {
        private get {
            return this.bodyProvider;
        }
        set {
            this.bodyProvider = value;
        }
    }
    [Svelto.IoC.Inject]
    internal ObjectPool ObjectFactory {
        private get {
            return this.objectFactory;
        }
        set {
            this.objectFactory = value;
        }
    }
    [Svelto.IoC.Inject]
    internal ActorIndexer ActorIndex {
        private get {
            return this.actorIndex;
        }
        set {
            this.actorIndex = value;
        }
    }
    /// <summary>
    /// Replays a remote shot. It is dropped when the player at shooterIndex is destroyed, or
    /// when the shooter is ignored by the alliance service.
    /// </summary>
    public void FireWeapon(TargetType shooterTargetType, HealEntry shotCommand, bool applyRecoil, Byte3 weaponSlot, int shooterIndex, UnityEngine.Vector3 centerPointWeaponFiringMuzzle) {
        int actorId = this.ActorIndex.GetActorId(TargetType.Player, shooterIndex);
        bool isDestroyed = this.BaseStatusLookup.IsDestroyed(TargetType.Player, actorId);
        // The shooter's actor id is resolved from its own index and target type, which can differ
        // from the player resolved above.
        int shooterActorId = this.ActorIndex.GetActorId(shooterTargetType, shotCommand.shooterIndex);
        bool isIgnored = this.AllianceService.IsIgnored(shooterTargetType, shooterActorId);
        if (isDestroyed || isIgnored) {
            return;
        }
        // Any exception while replaying is logged and swallowed, so a bad shot cannot break the
        // caller's network loop.
        try {
            PlayerMachineSet machines = this.ShipRepository.Get(shooterTargetType, shotCommand.shooterIndex);
            UnityEngine.Rigidbody rigidbody = this.BodyProvider.GetRigidbody(shooterTargetType, shotCommand.shooterIndex);
            this.FireFromMachine(shotCommand, applyRecoil, ref weaponSlot, shooterIndex, ref centerPointWeaponFiringMuzzle, machines, rigidbody, shooterTargetType);
        } catch (System.Exception message) {
            Utility.Console.LogException(message);
        }
    }

    /// <summary>
    /// Resolves the fired weapon object and its loadout grid entry, then dispatches on weapon
    /// category. Categories not listed do nothing.
    /// </summary>
    private void FireFromMachine(HealEntry shotCommand, bool applyRecoil, ref Byte3 weaponSlot, int shooterIndex, ref UnityEngine.Vector3 centerPointWeaponFiringMuzzle, PlayerMachineSet machines, UnityEngine.Rigidbody vehicleRigidbody, TargetType sourceTargetType) {
        UnityEngine.Vector3 worldPositionOfWeaponFireMuzzle;
        BaseWeapon baseWeapon;
        WeaponMount mount = machines.GetMount(shotCommand.weaponSlot);
        BuffEntity weaponRangeData = null;
        // A missing mount leaves weaponRangeData null, and the null is passed straight on to the
        // Fire calls.
        if (mount != null) {
            weaponRangeData = mount.GetRangeData();
        }
        UnityEngine.GameObject weaponObject = this.ObjectFactory.GetWeaponObject(weaponSlot, shooterIndex);
        // The weapon object can be gone, for example after the cube was destroyed, so the shot is
        // skipped.
        if (this.IsMissing(weaponObject)) {
            return;
        }
        baseWeapon = weaponObject.GetComponentInChildren<BaseWeapon>();
        // The indexer throws KeyNotFoundException if the slot has no loadout entry; the caller's
        // catch logs it.
        WeaponSlot loadoutSlot = this.Loadouts.GetWeapons(shooterIndex) [weaponSlot.GridKey()];
        UnityEngine.Vector3 muzzleOffset = MuzzleLocator.GetMuzzleOffset(vehicleRigidbody.transform, shotCommand.weaponSlot, sourceTargetType);
        // The muzzle's world position is the per-slot offset added to the centre point sent over
        // the network.
        worldPositionOfWeaponFireMuzzle = muzzleOffset + centerPointWeaponFiringMuzzle;
        switch (loadoutSlot.GetCategory()) { 
        case WeaponCategory.LaserCannon:
            // Subtracting the pivot offset gives the origin the beam is traced from, rather than
            // the muzzle tip.
            UnityEngine.Vector3 pointOfOrigin = worldPositionOfWeaponFireMuzzle - baseWeapon.GetWeaponBehaviour().GetPivotOffset();
            // With applyRecoil true, the firing robot's body takes the recoil.
            this.FireLaserCannon(baseWeapon.GetWeaponBehaviour() as LaserCannonWeapon, sourceTargetType, vehicleRigidbody, pointOfOrigin, worldPositionOfWeaponFireMuzzle, applyRecoil, weaponRangeData);
            break;
        case WeaponCategory.RailGun:
            UnityEngine.Vector3 pointOfOrigin2 = worldPositionOfWeaponFireMuzzle - baseWeapon.GetWeaponBehaviour().GetPivotOffset();
            this.FireRailGun(baseWeapon.GetWeaponBehaviour() as RailGunWeapon, vehicleRigidbody, pointOfOrigin2, worldPositionOfWeaponFireMuzzle, applyRecoil, weaponRangeData, sourceTargetType);
            break;
        case WeaponCategory.PlasmaCannon:
            // Argument order matters: the muzzle position goes into the enemyVector parameter and
            // the offset into worldPositionOfPlasmaCannon.
            this.FirePlasmaCannon(baseWeapon.GetWeaponBehaviour() as PlasmaCannonWeapon, UnityEngine.Vector3.up, worldPositionOfWeaponFireMuzzle, muzzleOffset, weaponRangeData, sourceTargetType);
            break;
        case WeaponCategory.TeslaRam:
            Simulation.CubeTeslaRam cubeTeslaRam;
            bool isShotAlreadyShown;
            cubeTeslaRam = weaponObject.GetComponentInChildren<Simulation.CubeTeslaRam>();
            // When the local player fired this shot, the impact was already shown locally, so it
            // is not replayed a second time.
            isShotAlreadyShown = this.BaseStatusLookup.IsLocalPlayer(sourceTargetType, this.ActorIndex.GetActorId(sourceTargetType, shotCommand.shooterIndex));
            if (isShotAlreadyShown)
            {
                return;
            } 
                
            // Listeners are notified before the kinematic check, so the visual effect plays even
            // on bodies that do not get pushed.
            this.impactListeners.Invoke (cubeTeslaRam.GetEngine (), muzzleOffset, sourceTargetType);

            // A kinematic body ignores forces, so the push is skipped.
            if (vehicleRigidbody.isKinematic) {
                return;
            }
            this.ApplyImpactForce(vehicleRigidbody, centerPointWeaponFiringMuzzle, worldPositionOfWeaponFireMuzzle);
            break;
        }
    }

    /// <summary>
    /// Replays a beam weapon for the machine at primaryRoundIndex. Unlike FireWeapon, IsIgnored is
    /// given the raw index rather than an actor id.
    /// </summary>
    public void FireBeamWeapon(Byte3 primarySlot, int primaryRoundIndex, bool applyRecoil, Byte3 secondarySlot, int secondaryRoundIndex, UnityEngine.Vector3 centerPointWeaponFiringMuzzle, bool attackIsAlreadyVisibleBecauseOfCommand, bool isStarting, TargetType targetType) {
        int actorId = this.ActorIndex.GetActorId(TargetType.Player, secondaryRoundIndex);
        bool isDestroyed = this.BaseStatusLookup.IsDestroyed(TargetType.Player, actorId);
        bool isIgnored = this.AllianceService.IsIgnored(targetType, primaryRoundIndex);
        if (isDestroyed || isIgnored) {
            return;
        }
        try {
            UnityEngine.GameObject gameObject = this.ObjectFactory.GetWeaponObject(secondarySlot, secondaryRoundIndex);
            if (this.IsMissing(gameObject)) {
                return;
            }
            BaseWeapon componentInChildren = gameObject.GetComponentInChildren<BaseWeapon>();
            // The index is rewritten to a machine id before the rigidbody lookup, so the parameter
            // no longer holds the round index after this point.
            primaryRoundIndex = this.ActorIndex.GetMachineId(targetType, primaryRoundIndex);
            UnityEngine.Rigidbody rigidbody = this.BodyProvider.GetRigidbody(targetType, primaryRoundIndex);
            UnityEngine.Vector3 vector = MuzzleLocator.GetMuzzleOffset(rigidbody.transform, primarySlot, targetType);
            UnityEngine.Vector3 averageWorldPositionOfTargetedLocksInMP = vector + centerPointWeaponFiringMuzzle;
            // Replayed beams are always flagged as visible and hit. isLocal is set when the
            // command already showed the attack.
            ShotInfo attackData = new ShotInfo() {
                isLocal = attackIsAlreadyVisibleBecauseOfCommand,
                isStarting = isStarting,
                isVisible = true,
                isHit = true,
                targetType = targetType
            };
            // The cast yields null if the weapon behaviour is not a BeamSource; listeners receive
            // that null.
            this.beamListeners(componentInChildren.GetWeaponBehaviour() as BeamSource, attackData, averageWorldPositionOfTargetedLocksInMP);
        } catch (System.Exception message) {
            Utility.Console.LogException(message);
        }
    }

    /// <summary>
    /// The caller supplies the ShotInfo and target point unchanged. There are no destroyed or
    /// ignored checks here, unlike FireBeamWeapon.
    /// </summary>
    public void FireNanoBeam(Byte3 weaponSlot, int shooterIndex, ShotInfo standardAttackUpdateData, UnityEngine.Vector3 averageWorldPositionOfTargetedLocksInMP) {
        try {
            UnityEngine.GameObject gameObject = this.ObjectFactory.GetWeaponObject(weaponSlot, shooterIndex);
            if (this.IsMissing(gameObject)) {
                return;
            }
            Simulation.NanoBeam componentInChildren = gameObject.GetComponentInChildren<Simulation.NanoBeam>();
            this.beamListeners(componentInChildren.GetWeaponBehaviour() as BeamSource, standardAttackUpdateData, averageWorldPositionOfTargetedLocksInMP);
        } catch (System.Exception message) {
            Utility.Console.LogException(message);
        }
    }

    private void FireLaserCannon(LaserCannonWeapon weaponBehaviour, TargetType fromTargetType, UnityEngine.Rigidbody vehicleRigidbody, UnityEngine.Vector3 vectorFromCenterOfMassToGun, UnityEngine.Vector3 worldPositionOfGun, bool applyRecoil, BuffEntity weaponRangeData) {
        // The origin vector is passed both as the direction and, through its magnitude, as the
        // distance.
        weaponBehaviour.Fire(fromTargetType, true, false, UnityEngine.Vector3.up, vectorFromCenterOfMassToGun, vectorFromCenterOfMassToGun.magnitude, false, false, weaponRangeData);
        if (applyRecoil) {
            weaponBehaviour.ApplyRecoil(vehicleRigidbody, vectorFromCenterOfMassToGun.normalized, worldPositionOfGun);
        }
    }

    private void FireRailGun(RailGunWeapon weaponBehaviour, UnityEngine.Rigidbody vehicleRigidbody, UnityEngine.Vector3 vectorFromCenterOfMassToGun, UnityEngine.Vector3 worldPositionOfGun, bool applyRecoil, BuffEntity weaponRangeData, TargetType fromTargetType) {
        weaponBehaviour.Fire(true, true, false, UnityEngine.Vector3.up, vectorFromCenterOfMassToGun, false, false, weaponRangeData, fromTargetType);
        if (applyRecoil) {
            weaponBehaviour.ApplyRecoil(vehicleRigidbody, vectorFromCenterOfMassToGun.normalized, worldPositionOfGun);
        }
    }

    private void FirePlasmaCannon(PlasmaCannonWeapon weaponBehaviour, UnityEngine.Vector3 upNormal, UnityEngine.Vector3 enemyVector, UnityEngine.Vector3 worldPositionOfPlasmaCannon, BuffEntity weaponRangeData, TargetType attackerTargetType) {
        weaponBehaviour.Fire(enemyVector, worldPositionOfPlasmaCannon, upNormal, true, false, weaponRangeData, attackerTargetType);
    }

    private bool IsMissing(UnityEngine.GameObject vehicle) {
        return vehicle == null;
    }

    private void ApplyImpactForce(UnityEngine.Rigidbody vehicleRigidbody, UnityEngine.Vector3 centerPointWeaponFiringMuzzle, UnityEngine.Vector3 worldPositionOfWeaponFireMuzzle) {
        // The centre point's magnitude is used as the force magnitude, so a point at the origin
        // applies zero force.
        ApplyImpactForceToRigidBodyCommand applyImpactForceToRigidBodyCommand = new ApplyImpactForceToRigidBodyCommand(vehicleRigidbody, centerPointWeaponFiringMuzzle, centerPointWeaponFiringMuzzle.magnitude, worldPositionOfWeaponFireMuzzle);
        applyImpactForceToRigidBodyCommand.Execute();
    }

    private static void IgnoreBeam(BeamSource source, ShotInfo shot, UnityEngine.Vector3 target) {
    }

    private static void IgnoreImpact(ImpactSource source, UnityEngine.Vector3 offset, TargetType targetType) {
    }
}
internal sealed class TeamBaseAttackAudio : Svelto.Context.IWaitForFrameworkDestruction, Svelto.Context.IWaitForFrameworkInitialization {
    private float lastPlayTime;

    private EventBus eventRegistry;

    private BaseStatus teamBaseStatus;

    private IObjectBuilder commandBuilder;

    public TeamBaseAttackAudio() {
    }
    /// <summary>
    /// Subscribes on framework initialisation and unsubscribes on destruction. Removal works
    /// because delegates on the same instance and method compare equal.
    /// </summary>
    void Svelto.Context.IWaitForFrameworkInitialization.OnFrameworkInitialized() {
        this.EventRegistry.AddHitListener(new System.Action<int, int, Svelto.DataStructures.FasterList<BuffEntity>>(this.OnTargetHit));
    }

    void Svelto.Context.IWaitForFrameworkDestruction.OnFrameworkDestroyed() {
        this.EventRegistry.RemoveHitListener(new System.Action<int, int, Svelto.DataStructures.FasterList<BuffEntity>>(this.OnTargetHit));
    }
    [Svelto.IoC.Inject]
    public EventBus EventRegistry {
        private get {
            return this.eventRegistry;
        }
        set {
            this.eventRegistry = value;
        }
    }
    [Svelto.IoC.Inject]
    public BaseStatus TeamBaseStatus {
        private get {
            return this.teamBaseStatus;
        }
        set {
            this.teamBaseStatus = value;
        }
    }
    [Svelto.IoC.Inject]
    public IObjectBuilder CommandBuilder {
        private get {
            return this.commandBuilder;
        }
        set {
            this.commandBuilder = value;
        }
    }
    /// <summary>
    /// Only hits on a team base trigger the alert. The other arguments are ignored.
    /// </summary>
    private void OnTargetHit(int targetType, int index, Svelto.DataStructures.FasterList<BuffEntity> rangeData) {
        if (!this.TeamBaseStatus.IsTeamBase(index)) {
            return;
        }
        this.PlaySound(AudioFabricGameEvents.TeamBaseUnderAttack);
    }

    private void PlaySound(AudioFabricGameEvents sound) {
        // Throttles the alert to at most once every 10 seconds. A hit at exactly 10 seconds after
        // the last one is still suppressed.
        float num = UnityEngine.Time.time - this.lastPlayTime;
        if (num <= 10f) {
            return;
        }
        this.lastPlayTime = UnityEngine.Time.time;
        // Sound is used as an index into StringEvents, so the enum values must stay aligned with
        // that array.
        this.CommandBuilder.Build<PlayAudioCommand>().Inject(AudioFabricEvent.StringEvents[(int) sound]).Execute();
    }
}
internal sealed class NetworkInputComponent : NetworkComponentBase, IInputComponent, Svelto.ES.Legacy.IComponent {
    private NetworkEventSink networkSender;

    private IEntitySystemContext entityContext;

    public NetworkInputComponent() {
    }
    [Svelto.IoC.Inject]
    public NetworkEventSink NetworkSender {
        private get {
            return this.networkSender;
        }
        set {
            this.networkSender = value;
        }
    }
    [Svelto.IoC.Inject]
    public IEntitySystemContext EntityContext {
        private get {
            return this.entityContext;
        }
        set {
            this.entityContext = value;
        }
    }
    /// <summary>
    /// Acts only when isInteractable is true. It announces the client unregistering, then detaches
    /// this component from the entity context.
    /// </summary>
    public void OnConnectionStateChanged(bool isInteractable) {
        if (!isInteractable) {
            return;
        }
        this.NetworkSender.SendEvent(NetworkEvents.NetworkEvent.ClientUnregistered, new SerializableBase());
        this.EntityContext.RemoveComponent(this);
    }
}
/// <summary>
/// Interpolates leg tuning between light and heavy presets according to the current mass. The force
/// outputs are then scaled by mass.
/// </summary>
internal sealed class LegMovementBlend {
    private MassInfo massInfo;

    private Simulation.LegMovementData lightMovement;

    private Simulation.LegMovementData heavyMovement;

    private float lightLegMass;

    private float heavyLegMass;

    private float powerMultiplier;

    public LegMovementBlend(Simulation.CubeLeg cubeLeg) {
        this.massInfo = cubeLeg.GetMassInfo();
        this.lightMovement = cubeLeg.lightLegMovement;
        this.heavyMovement = cubeLeg.heavyLegMovement;
        this.lightLegMass = cubeLeg.lightLegMass;
        this.heavyLegMass = cubeLeg.heavyLegMass;
        this.SetBlendFactor(1f);
    }

    private float Blend(float lightValue, float heavyValue) {
        // InverseLerp clamps to 0..1. With light 100 and heavy 300 and a mass of 200, t is 0.5 and
        // the result is the midpoint. Masses outside the range use the nearest preset, and equal
        // light and heavy masses give 0, which is the light value.
        float num = UnityEngine.Mathf.InverseLerp(this.lightLegMass, this.heavyLegMass, this.massInfo.mass);
        return (1f - num) * lightValue + num * heavyValue;
    }

    public void SetLightLegMass(float lightLegMass) {
        this.lightLegMass = lightLegMass;
    }

    public float GetBlendFactor() {
        return powerMultiplier;
    }

    public void SetBlendFactor(float powerMultiplier) {
        this.powerMultiplier = powerMultiplier;
    }

    public float IdealHeight() {
        return this.Blend(this.lightMovement.idealHeight, this.heavyMovement.idealHeight);
    }

    public float IdealCrouchingHeight() {
        return this.Blend(this.lightMovement.idealCrouchingHeight, this.heavyMovement.idealCrouchingHeight);
    }

    public float IdealHeightRange() {
        return this.Blend(this.lightMovement.idealHeightRange, this.heavyMovement.idealHeightRange);
    }

    public float JumpHeight() {
        // Jump height is the only output scaled by the blend factor. The constructor sets that
        // factor to 1.
        return this.Blend(this.lightMovement.jumpHeight, this.heavyMovement.jumpHeight) * this.GetBlendFactor();
    }

    public float MaxUpwardsForce() {
        // A per-unit-mass value is multiplied by mass. For example, a mass of 200 with a blended
        // value of 5 gives 1000.
        return this.massInfo.mass * this.Blend(this.lightMovement.maxUpwardsForce, this.heavyMovement.maxUpwardsForce);
    }

    public float MaxLateralForce() {
        return this.massInfo.mass * this.Blend(this.lightMovement.maxLateralForce, this.heavyMovement.maxLateralForce);
    }

    public float MaxTurningForce() {
        return this.massInfo.mass * this.Blend(this.lightMovement.maxTurningForce, this.heavyMovement.maxTurningForce);
    }

    public float MaxDampingForce() {
        return this.massInfo.mass * this.Blend(this.lightMovement.maxDampingForce, this.heavyMovement.maxDampingForce);
    }

    public float MaxStoppedForce() {
        return this.massInfo.mass * this.Blend(this.lightMovement.maxStoppedForce, this.heavyMovement.maxStoppedForce);
    }

    public float MovingTooFastForce() {
        return this.massInfo.mass * this.Blend(this.lightMovement.movingTooFastForce, this.heavyMovement.movingTooFastForce);
    }

    public float UpwardsDampingForce() {
        return this.massInfo.mass * this.Blend(this.lightMovement.upwardsDampingForce, this.heavyMovement.upwardsDampingForce);
    }

    public float LateralDampForce() {
        return this.massInfo.mass * this.Blend(this.lightMovement.lateralDampForce, this.heavyMovement.lateralDampForce);
    }

    public float SwaggerForce() {
        return this.massInfo.mass * this.Blend(this.lightMovement.swaggerForce, this.heavyMovement.swaggerForce);
    }

    public float MaxLateralSpeed() {
        return this.Blend(this.lightMovement.maxLateralSpeed, this.heavyMovement.maxLateralSpeed);
    }

    public float MaxWorkingSpeed() {
        return this.Blend(this.lightMovement.maxWorkingSpeed, this.heavyMovement.maxWorkingSpeed);
    }
}
internal static class LocalizationSetup {
    public static void RegisterStringPairs() {
        LocalizationService instance = LocalizationService.GetInstance();
        System.Collections.Generic.Dictionary<string, string> dictionary = new System.Collections.Generic.Dictionary<string, string>() {
            {
                StringDecoder.GetString(28920671),
                StringDecoder.GetString(28920680)
            },
            {
                StringDecoder.GetString(28920706),
                StringDecoder.GetString(28920740)
            },
            {
                StringDecoder.GetString(28920766),
                StringDecoder.GetString(28920778)
            },
            {
                StringDecoder.GetString(28920792),
                StringDecoder.GetString(28920819)
            },
            {
                StringDecoder.GetString(28919828),
                StringDecoder.GetString(28919840)
            },
            {
                StringDecoder.GetString(28919858),
                StringDecoder.GetString(28919893)
            },
            {
                StringDecoder.GetString(28919924),
                StringDecoder.GetString(28853264)
            },
            {
                StringDecoder.GetString(28919936),
                StringDecoder.GetString(28919963)
            }
        };
        instance.AddStrings(dictionary);
    }
}
internal sealed class MeshEdgeGraph {
    private LeftLeaningKeyedRedBlackTree<GraphEdge> edgeQueue = new LeftLeaningKeyedRedBlackTree<GraphEdge>();

    private Dictionary<int, GraphNode> nodes = new Dictionary<int, GraphNode>();

    private BoundsTree boundsTree = new BoundsTree();

    private Dictionary<long, GraphEdge> edgesByKey = new Dictionary<long, GraphEdge>();

    private GraphContext context;

    public MeshEdgeGraph(GraphContext context) {
        this.context = context;
    }

    /// <summary>
    /// Builds an order-independent key: the larger index goes in the high 32 bits, so (a,b) and
    /// (b,a) collide. The casts through ulong sign-extend negative ints, and OR-ing those in would
    /// corrupt the high half, so indices are expected to be non-negative.
    /// </summary>
    private long MakeKey(int index1, int index2) {
        long num = (long) ((ulong) index1);
        long num2 = (long) ((ulong) index2);
        if (index1 < index2) {
            num = (long) ((ulong) index2);
            num2 = (long) ((ulong) index1);
        }
        return (num << 32 | num2);
    }

    public void AddEdge(int index1, NavVertex[] vertices1, int index2, NavVertex[] vertices2) {
        long key = this.MakeKey(index1, index2);
        // Duplicate edges are ignored. Node data from a repeated call is not used once a node
        // exists.
        if (this.edgesByKey.ContainsKey(key)) {
            return;
        }
        GraphNode value;
        if (!this.nodes.TryGetValue(index1, out value)) {
            value = new GraphNode(vertices1);
            // The shared bounds grow to cover every node added, and each edge receives that same
            // tree.
            this.boundsTree.bounds.Encapsulate(value.GetBounds());
            this.nodes[index1] = value;
        }
        GraphNode value2;
        if (!this.nodes.TryGetValue(index2, out value2)) {
            value2 = new GraphNode(vertices2);
            this.boundsTree.bounds.Encapsulate(value2.GetBounds());
            this.nodes[index2] = value2;
        }
        GraphEdge edge = new GraphEdge(value, value2, this.boundsTree);
        this.edgesByKey[key] = edge;
        this.edgeQueue.Add(edge);
        value.AddEdge(edge);
        value2.AddEdge(edge);
    }

    private void CollapseEdges(System.Collections.Generic.List<GraphLeaf> sequences) {
        // edgesByKey is dropped here, so AddEdge throws NullReferenceException after a collapse
        // has run.
        this.edgesByKey = null;
        // Repeatedly takes the minimum-key edge. Requeue can push edges back, and the removal
        // callback throws if an edge it is asked to drop is no longer queued.
        while (this.edgeQueue.Count > 0) {
            GraphEdge edge = this.edgeQueue.MinimumKey;
            this.edgeQueue.Remove(edge);
            EdgeCollapser collapser = new EdgeCollapser(edge, new System.Action<GraphEdge>(this.Requeue), delegate (GraphEdge removed) {
                if (!this.edgeQueue.Remove(removed))
                {
                    throw new System.Exception(StringDecoder.GetString(28929417));
                }
            });
            // Only collapsers left with no remaining edges are collected as finished sequences.
            if (collapser.GetRemainingEdges().Count == 0)
            {
                sequences.Add(collapser);
            }
        }
    }

    public TargetRecord Finish() {
        System.Collections.Generic.List<GraphLeaf> list = new System.Collections.Generic.List<GraphLeaf>();
        this.CollapseEdges(list);
        GraphLeaf root;
        // A unique root is kept only when exactly one sequence remains. Zero or several give a
        // null root.
        if (list.Count == 1) {
            root = list[0];
        } else {
            root = null;
        }
        return new TargetRecord(root, this.nodes, this.context);
    }

    private void Requeue(GraphEdge edge) {
        this.edgeQueue.Add(edge);
    }
}
internal sealed class ShotInfo {
    public bool isHit;

    public bool isStopped;

    public bool isStarting;

    public bool isVisible;

    public bool isBlocked;

    public bool isLocal;

    public TargetType targetType;
}
internal sealed class GameObjectEventHub {
    /// <summary>
    /// Starts with an empty handler, so Notify works with no listeners attached.
    /// </summary>
    private System.Action<UnityEngine.GameObject> objectListeners = delegate(UnityEngine.GameObject obj) {
    };

    public GameObjectEventHub() {
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddObjectListener(System.Action<UnityEngine.GameObject> listener) {
        this.objectListeners = (System.Action<UnityEngine.GameObject>) System.Delegate.Combine(this.objectListeners, listener);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveObjectListener(System.Action<UnityEngine.GameObject> listener) {
        this.objectListeners = (System.Action<UnityEngine.GameObject>) System.Delegate.Remove(this.objectListeners, listener);
    }

    public void Notify(UnityEngine.GameObject obj) {
        this.objectListeners(obj);
    }
}
internal sealed class ChatConnectionManager : ServiceClientBase {
    private static ChatConnectionManager instance;

    private ChatConnectionManager() {
    }

    static ChatConnectionManager() {
    }
    /// <summary>
    /// Lazy singleton without locking, so it should be used from a single thread.
    /// </summary>
    public static ChatConnectionManager GetInstance() {
        if (ChatConnectionManager.instance == null) {
            ChatConnectionManager.instance = new ChatConnectionManager();
        }
        return ChatConnectionManager.instance;
    }

    /// <summary>
    /// Each entry point creates the client on first use from the shared connection.
    /// </summary>
    public void StartLogin(System.Action<LoginResult> onComplete, System.Action<System.Exception> onFailed) {
        if (this.client == null) {
            this.client = new ChatPeer(ConnectionManager.GetInstance().GetConnection());
        }
        this.client.Login(onComplete, onFailed);
    }

    public void StartSync(System.Action<PhotonEventRouter> onComplete, System.Action<System.Exception> onFailed) {
        if (this.client == null) {
            this.client = new ChatPeer(ConnectionManager.GetInstance().GetConnection());
        }
        this.client.Sync(onComplete, onFailed);
    }

    public ApiSession GetClient() {
        if (this.client == null) {
            this.client = new ChatPeer(ConnectionManager.GetInstance().GetConnection());
        }
        return this.client;
    }

    public void WhenClientReady(System.Action<ApiSession> onComplete) {
        if (this.client == null) {
            this.client = new ChatPeer(ConnectionManager.GetInstance().GetConnection());
        }
        // Invokes synchronously when already connected, otherwise defers the callback until the
        // client reports ready.
        if (this.client.IsConnected()) {
            onComplete(this.client);
        }
        else
        {
            this.client.AddReadyListener(delegate() {
                onComplete(this.client);
            });
        }
    }
}
internal sealed class GameStateFlags {
    private bool hasResult;

    private Simulation.GameStateResult result;

    public GameStateFlags() {
    }
    public bool IsSet() {
        return this.hasResult;
    }
    public bool CanContinue() {
        // Before any result is set, the default enum value is compared, so check IsSet first.
        return this.result != Simulation.GameStateResult.Quit;
    }
    public string GetResultName() {
        return this.result.ToString();
    }
    public void SetHasResult(bool hasResult) {
        this.hasResult = hasResult;
    }
    public void SetResult(Simulation.GameStateResult result) {
        // Setting a result always marks the state as having one.
        this.hasResult = true;
        this.result = result;
    }
}
internal sealed class CancelFriendRequest : PhotonRequestBase, Svelto.ServiceLayer.IAnswerOnComplete<System.Collections.Generic.IList<FriendEntry>>, Svelto.ServiceLayer.IServiceRequest<string>, IFriendOperation, Svelto.ServiceLayer.IServiceRequest {
    private string friendName;

    public CancelFriendRequest() : base(ResponseCodes.CANCEL_FRIEND_FAILED, 0) {
    }
    protected override byte GetOperationCode() {
        return 5;
    }
    protected override ExitGames.Client.Photon.OperationRequest CreateOperationRequest() {
        ExitGames.Client.Photon.OperationRequest operationRequest = new ExitGames.Client.Photon.OperationRequest();
        operationRequest.OperationCode = this.GetOperationCode();
        System.Collections.Generic.Dictionary<byte, object> dictionary = new System.Collections.Generic.Dictionary<byte, object>();
        dictionary[(byte) 1] = this.friendName;
        operationRequest.Parameters = dictionary;
        return operationRequest;
    }
    protected override void HandleResponse(ExitGames.Client.Photon.OperationResponse operationResponse) {
        // The cast yields null if the answer was set with another type, and succeed would then
        // throw.
        Svelto.ServiceLayer.IServiceAnswer<System.Collections.Generic.IList<FriendEntry>> serviceAnswer = this.answer as Svelto.ServiceLayer.IServiceAnswer<System.Collections.Generic.IList<FriendEntry>>;
        // Removes the local cached entry by name match, then returns a read-only view of the
        // cache. A name with no match still reports success.
        FriendEntry friend = FriendCache.friends.Find(delegate (FriendEntry f) {
            return f.GetName() == this.friendName;
        });
        if (friend != null) {
            FriendCache.friends.Remove(friend);
        }
        serviceAnswer.succeed(FriendCache.friends.AsReadOnly());
    }
    public void Inject(string friendName) {
        this.friendName = friendName;
    }
    public Svelto.ServiceLayer.IServiceRequest SetAnswer(Svelto.ServiceLayer.IServiceAnswer<System.Collections.Generic.IList<FriendEntry>> answer) {
        this.answer = answer;
        return this;
    }
}
internal sealed class BodySyncPacket {
    public float elapsed;

    public BodyState.BodyStateSnapshot bodyState;

    public UnityEngine.Vector3 position;
    public static int PacketTypeId() {
        return 46;
    }
    /// <summary>
    /// Layout: timing header (float and double), elapsed float, then four compressed triples of
    /// shorts: position, body position, rotation and velocity. Extents follow last. Deserialize
    /// must read the same order.
    /// </summary>
    public byte[] Serialize() {
        
        MemoryStream memoryStream = new MemoryStream();
        byte[] array;
        try
        {
            BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
            try
            {
                // Writing the header also resets the static timers, so each call measures time
                // since the previous packet.
                WriteTimingHeader(binaryWriter);
                binaryWriter.Write(this.elapsed);
                DataCompressor.V3Compressed v3Compressed = DataCompressor.CompressVector3(this.position, DataCompressor.CompressionType.MachinePosition);
                binaryWriter.Write(v3Compressed.x);
                binaryWriter.Write(v3Compressed.y);
                binaryWriter.Write(v3Compressed.z);
                DataCompressor.V3Compressed v3Compressed2 = DataCompressor.CompressVector3(this.bodyState.position, DataCompressor.CompressionType.MachinePosition);
                binaryWriter.Write(v3Compressed2.x);
                binaryWriter.Write(v3Compressed2.y);
                binaryWriter.Write(v3Compressed2.z);
                DataCompressor.Q3Compressed q3Compressed = DataCompressor.CompressQuaternion(this.bodyState.rotation, DataCompressor.CompressionType.MachineRotation);
                binaryWriter.Write(q3Compressed.x);
                binaryWriter.Write(q3Compressed.y);
                binaryWriter.Write(q3Compressed.z);
                DataCompressor.V3Compressed v3Compressed3 = DataCompressor.CompressVector3(this.bodyState.velocity, DataCompressor.CompressionType.MachinePosition);
                binaryWriter.Write(v3Compressed3.x);
                binaryWriter.Write(v3Compressed3.y);
                binaryWriter.Write(v3Compressed3.z);
                DataCompressor.V3Compressed v3Compressed4 = DataCompressor.CompressVector3(this.bodyState.maxExtents, DataCompressor.CompressionType.MachineMaxSizeWorldSpace);
                binaryWriter.Write(v3Compressed4.x);
                binaryWriter.Write(v3Compressed4.y);
                binaryWriter.Write(v3Compressed4.z);
                array = memoryStream.ToArray();
            }
            finally
            {
                if (binaryWriter != null)
                {
                    binaryWriter.Dispose();
                }
            }
        }
        finally
        {
            if (memoryStream != null)
            {
                memoryStream.Dispose();
            }
        }
        return array;
    }
    public BodySyncPacket(UnityEngine.Rigidbody rigidBody, UnityEngine.Vector3 position, UnityEngine.Vector3 steeringDeltas, float timeSinceGameStart)
    {
        this.elapsed = timeSinceGameStart;
        this.bodyState = new BodyState.BodyStateSnapshot(rigidBody);
        this.position = position;
    }
    public BodySyncPacket(byte[] bytes)
    {
        this.Deserialize(bytes);
    }
    public void Deserialize(byte[] bytes)
    {
        MemoryStream memoryStream = new MemoryStream(bytes);
        try
        {
            BinaryReader binaryReader = new BinaryReader(memoryStream);
            try
            {
                // The timing header is read and discarded, leaving only the payload fields.
                this.SkipTimingHeader(binaryReader);
                this.elapsed = binaryReader.ReadSingle();
                DataCompressor.V3Compressed v3Compressed = default(DataCompressor.V3Compressed);
                v3Compressed.x = binaryReader.ReadInt16();
                v3Compressed.y = binaryReader.ReadInt16();
                v3Compressed.z = binaryReader.ReadInt16();
                this.position = DataCompressor.DecompressVector3(v3Compressed, DataCompressor.CompressionType.MachinePosition);
                this.bodyState = new BodyState.BodyStateSnapshot();
                DataCompressor.V3Compressed v3Compressed2 = default(DataCompressor.V3Compressed);
                v3Compressed2.x = binaryReader.ReadInt16();
                v3Compressed2.y = binaryReader.ReadInt16();
                v3Compressed2.z = binaryReader.ReadInt16();
                this.bodyState.position = DataCompressor.DecompressVector3(v3Compressed2, DataCompressor.CompressionType.MachinePosition);
                DataCompressor.Q3Compressed q3Compressed = default(DataCompressor.Q3Compressed);
                q3Compressed.x = binaryReader.ReadInt16();
                q3Compressed.y = binaryReader.ReadInt16();
                q3Compressed.z = binaryReader.ReadInt16();
                this.bodyState.rotation = DataCompressor.DecompressQuaternion(q3Compressed, DataCompressor.CompressionType.MachineRotation);
                DataCompressor.V3Compressed v3Compressed3 = default(DataCompressor.V3Compressed);
                v3Compressed3.x = binaryReader.ReadInt16();
                v3Compressed3.y = binaryReader.ReadInt16();
                v3Compressed3.z = binaryReader.ReadInt16();
                this.bodyState.velocity = DataCompressor.DecompressVector3(v3Compressed3, DataCompressor.CompressionType.MachinePosition);
                DataCompressor.V3Compressed v3Compressed4 = default(DataCompressor.V3Compressed);
                v3Compressed4.x = binaryReader.ReadInt16();
                v3Compressed4.y = binaryReader.ReadInt16();
                v3Compressed4.z = binaryReader.ReadInt16();
                this.bodyState.maxExtents = DataCompressor.DecompressVector3(v3Compressed4, DataCompressor.CompressionType.MachineMaxSizeWorldSpace);
                // The extents point is derived rather than sent: extents rotated into world space
                // and offset by the body position.
                this.bodyState.maxExtentsPoint = this.bodyState.rotation * this.bodyState.maxExtents + this.bodyState.position;
            }
            finally
            {
                if (binaryReader != null)
                {
                    binaryReader.Dispose();
                }
            }
        }
        finally
        {
            if (memoryStream != null)
            {
                memoryStream.Dispose();
            }
        }
    }
    private void SkipTimingHeader(BinaryReader obj)
    {
        obj.ReadSingle();
        obj.ReadDouble();
    }
    /// <summary>
    /// The timers are shared by every packet, so the header deltas are per process rather than per
    /// body.
    /// </summary>
    private static float lastRealtime = UnityEngine.Time.realtimeSinceStartup;

    private static DateTime lastUtcTime = DateTime.UtcNow;
    internal static void ResetTimers()
    {
        BodySyncPacket.lastRealtime = UnityEngine.Time.realtimeSinceStartup;
        BodySyncPacket.lastUtcTime = System.DateTime.UtcNow;
    }
    private static void WriteTimingHeader(BinaryWriter obj)
    {
        float value = UnityEngine.Time.realtimeSinceStartup - BodySyncPacket.lastRealtime;
        double totalSeconds = (DateTime.UtcNow - BodySyncPacket.lastUtcTime).TotalSeconds;
        obj.Write(value);
        obj.Write(totalSeconds);
        BodySyncPacket.lastRealtime = UnityEngine.Time.realtimeSinceStartup;
        BodySyncPacket.lastUtcTime = System.DateTime.UtcNow;
    }
}
internal sealed class PendingRequest : RequestBase
{
    private RequestTarget target;

    private string name;

    private bool pending;
    public PendingRequest()
    {
    }
    public RequestTarget GetTarget()
    {
        return this.target;
    }
    public void SetTarget(RequestTarget target)
    {
        this.target = target;
    }
    public string GetName()
    {
        return this.name;
    }
    public void SetName(string name)
    {
        this.name = name;
    }
    public bool IsPending()
    {
        return this.pending;
    }
    public void SetPending(bool pending)
    {
        this.pending = pending;
    }
    public override RequestKind GetRequestKind()
    {
        return RequestKind.Update;
    }
}
internal sealed class WritePayloadRequest : Svelto.ServiceLayer.IServiceRequest<byte[]>, IPayloadRequest, Svelto.ServiceLayer.IAnswerOnComplete, Svelto.ServiceLayer.IServiceRequest {
    private byte[] payload;

    private Svelto.ServiceLayer.IServiceAnswer answer;

    public WritePayloadRequest() {
    }
    public void Inject(byte[] payload) {
        this.payload = payload;

    }
    public Svelto.ServiceLayer.IServiceRequest SetAnswer(Svelto.ServiceLayer.IServiceAnswer answer) {
        this.answer = answer;
        return this;
    }
    public void Execute() {
        SessionStorage.payload = this.payload;
        // A null succeed callback is tolerated. A null answer throws.
        if (this.answer.succeed != null) {
            this.answer.succeed();
        }
    }
}
internal sealed class CubeLegController2 : ControllerBase {
    public CubeLegController2(UnityEngine.GameObject vehicle) {
        UnityEngine.Rigidbody componentInChildren = vehicle.GetComponentInChildren<UnityEngine.Rigidbody>();
        this.rigidbodyHandle = new LegRigidbodyHandle(componentInChildren.gameObject);
    }

    public override void UpdateLegPhysics(float exactTimePassed) {
        // Machines with no legs skip physics and state updates entirely.
        if (this.legs.Count <= 0) {
            return;
        }
        this.rigidbodyHandle.Tick(exactTimePassed);
    }

    public override void UpdateLegs(float timePassed) {
        if (this.legs.Count <= 0) {
            return;
        }
        for (int i = 0; i < this.legs.Count; i++) {
            Simulation.CubeLeg cubeLeg = this.legs[i];
            // Destroyed or suspended legs are skipped. Height is updated before movement for each
            // active leg.
            if (cubeLeg.legObject == null) {
                continue;
            }
            if (cubeLeg.IsSuspended()) {
                continue;
            }
            cubeLeg.RefreshState();
            this.UpdateLegHeight(cubeLeg, timePassed);
            this.UpdateLegMovement(cubeLeg, timePassed);
        }
    }
}
