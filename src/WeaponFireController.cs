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
            BaseWeapon baseWeapon = gameObject.GetComponentInChildren<BaseWeapon>();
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
            this.beamListeners(baseWeapon.GetWeaponBehaviour() as BeamSource, attackData, averageWorldPositionOfTargetedLocksInMP);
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
            Simulation.NanoBeam nanoBeam = gameObject.GetComponentInChildren<Simulation.NanoBeam>();
            this.beamListeners(nanoBeam.GetWeaponBehaviour() as BeamSource, standardAttackUpdateData, averageWorldPositionOfTargetedLocksInMP);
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
