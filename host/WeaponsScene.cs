// The weapons scene: pilot's Gunner robot (garage 2) at the origin, and a second player's copy of it just ahead, whose back touches its tesla ram; the parts' prefabs, the fire timing and the crosshair widget.
using System.Collections.Generic;
using System.Globalization;
using ExitGames.Client.Photon;
using Simulation;
using Svelto.Context;
using Svelto.ES.Legacy;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Ticker;
using UnityEngine;

namespace Host
{
    static class WeaponsScene
    {
        const int GunnerGarage = 2;
        // The second player: its index, its actor id (twice its index, as PlayerDamageCommand has it) and where it stands.
        const int OtherIndex = 1;
        const int OtherId = 2;
        static readonly Vector3 OtherPosition = new Vector3(0f, 0f, 4.2f);

        public static Scene Create()
        {
            return new Scene
            {
                Build = () =>
                {
                    Server.GameServer.Store["players"]["pilot"]["currentGarage"] = GunnerGarage;
                    RobotScene.SignIn();
                    Resources.prefabs["MachineTeleport"] = RobotScene.TeleportEffect;
                    Parts();
                    Crosshair(null);
                    new GameObject("Context").AddComponent<WeaponsContext>();
                },
                Command = words => WeaponsRoot.current.Command(string.Join(" ", words).Split(' ')),
                Report = () => WeaponsRoot.current?.Report(),
            };
        }

        // The prefabs of the cubes' working parts, and the scene's fire timing.
        internal static void Parts()
        {
            Resources.prefabs["LaserCannon"] = () => Weapon("LaserCannon", WeaponCategory.LaserCannon, 60, 5f);
            Resources.prefabs["RailGun"] = () => Weapon("RailGun", WeaponCategory.RailGun, 250, 2000f);
            Resources.prefabs["PlasmaCannon"] = () => Weapon("PlasmaCannon", WeaponCategory.PlasmaCannon, 120, 10f);
            Resources.prefabs["NanoBeam"] = NanoBeamPart;
            Resources.prefabs["TeslaRam"] = TeslaRamPart;
            Resources.prefabs["Electroplate"] = ElectroplatePart;
            new GameObject("FireTiming").AddComponent<FireTimingData>();
        }

        // The HUD's crosshair widget: the nano beam's range indicator, hidden, and its crosshair's prefab.
        internal static void Crosshair(Transform parent)
        {
            CrosshairWidget crosshair = new GameObject("Crosshair").AddComponent<CrosshairWidget>();
            crosshair.transform.SetParent(parent, false);
            crosshair.NanoBeamCrosshair.RangeIndicator = new GameObject("RangeIndicator");
            crosshair.NanoBeamCrosshair.RangeIndicator.transform.SetParent(crosshair.transform, false);
            crosshair.NanoBeamCrosshair.RangeIndicator.SetActive(false);
            crosshair.NanoBeamCrosshairPrefab = new GameObject("NanoBeamCrosshair");
            crosshair.NanoBeamCrosshairPrefab.SetActive(false);
        }

        // A gun's part: the weapon, its muzzle half a cell ahead, and its fire timing.
        static GameObject Weapon(string name, WeaponCategory category, int damage, float recoil)
        {
            var part = new GameObject(name);
            BaseWeapon weapon = part.AddComponent<BaseWeapon>();
            Setup(weapon, category, damage, recoil);
            return part;
        }

        static void Setup(BaseWeapon weapon, WeaponCategory category, int damage, float recoil)
        {
            weapon.category = category;
            weapon.damage = damage;
            weapon.recoilForce = recoil;
            var muzzle = new GameObject("Muzzle");
            muzzle.transform.SetParent(weapon.transform, false);
            muzzle.transform.localPosition = new Vector3(0f, 0f, 0.5f);
            weapon.effects.MuzzleFlashLocation = muzzle.transform;
            weapon.gameObject.AddComponent<FireTimingMonoBehaviour>();
        }

        // The nano beam reaches 2 units; a hit gives 50 health back.
        static GameObject NanoBeamPart()
        {
            var part = new GameObject("NanoBeam");
            NanoBeam beam = part.AddComponent<NanoBeam>();
            Setup(beam, WeaponCategory.LaserCannon, 50, 0f);
            beam.range = 2f;
            return part;
        }

        // The ram's blade reaches 0.4 units past the front of its cube.
        static GameObject TeslaRamPart()
        {
            var part = new GameObject("TeslaRam");
            CubeTeslaRam ram = part.AddComponent<CubeTeslaRam>();
            ram.effects = new TeslaRamEffects();
            BoxCollider blade = part.AddComponent<BoxCollider>();
            blade.isTrigger = true;
            blade.center = new Vector3(0f, 0f, 0.7f);
            blade.size = new Vector3(0.8f, 0.2f, 0.4f);
            ram.colliders = new TeslaRamColliders { blades = new Collider[] { blade }, leftArm = new Collider[0], rightArm = new Collider[0] };
            return part;
        }

        // The shield recharges 3 s after a hit, over 1 s; its material glows on the plate's mesh.
        static GameObject ElectroplatePart()
        {
            var part = new GameObject("Electroplate");
            part.AddComponent<MeshFilter>();
            part.AddComponent<MeshRenderer>().material = new Material(Shader.Find(ElectroplateCube.SHIELD_GLOW_SHADER_NAME));
            ElectroplateCube plate = part.AddComponent<ElectroplateCube>();
            plate.chargingDisabledTime = 3f;
            plate.rechargeTime = 1f;
            return part;
        }

        sealed class WeaponsContext : UnityContext<WeaponsRoot>
        {
        }

        sealed class WeaponsRoot : ICompositionRoot
        {
            internal static WeaponsRoot current;

            readonly ContextNotifier _notifier = new ContextNotifier();
            readonly EnginesRoot _engines = new EnginesRoot();
            readonly UnityTicker _ticker = new UnityTicker();
            ContextContainer _container;
            MachineModelLoader _loader;
            bool _loaded;

            public void OnContextCreated(UnityContext contextHolder)
            {
                current = this;
                _container = new ContextContainer(_notifier, _ticker);
                var catalog = new CubeCatalog();
                var players = new PlayerSceneRegistry();
                var status = new BaseStatus();
                var damage = new DamageService();
                _container.Bind<ICubeCatalog>().AsSingle(catalog);
                _container.Bind<ICubeDamageTable>().AsSingle(catalog);
                _container.Bind<IServiceRequestFactory>().AsSingle<ServiceRequestFactory>();
                _container.Bind<IEntitySystemContext>().AsSingle(new EntitySystemContext(_engines));
                _container.Bind<IObjectBuilder>().AsSingle(new ObjectBuilder(_container));
                _container.Bind<IGameObjectFactory>().AsSingle(new GameObjectFactory());
                _container.Bind<PlayerSceneRegistry>().AsSingle(players);
                _container.Bind<IPlayerBodyProvider>().AsSingle(players);
                _container.Bind<BaseStatus>().AsSingle(status);
                _container.Bind<IPlayerValidator>().AsSingle(status);
                _container.Bind<DamageService>().AsSingle(damage);
                _container.Bind<IDamageService>().AsSingle(damage);
                _container.Bind<IDependencySource>().AsSingle(damage);
                _container.Bind<ILevelState>().AsSingle<LevelState>();
                _container.Bind<IMachineTeleportAudio>().AsSingle<MachineTeleportAudioFabric>();
                _container.Bind<IInputCharacterSource>().AsSingle<CharacterInputComponent>();
                _container.Bind<IBuffsReceiver>().AsSingle<AIBuffsReceiver>();
                _container.Bind<IScoreService>().AsSingle<ScoreService>();
                _container.Bind<IUpgradeService>().AsSingle<UpgradeService>();
                _container.Bind<BattleServices>().AsSingle(new BattleServices());
                // The match's session with the game server the lobby names, as an online battle connects it.
                var match = new GamePhotonPeer((string)Server.GameServer.Store["lobby"]["address"]);
                _container.Bind<ApiSession>().AsSingle(match);
                match.Login(result => Debug.Log("Connected to the game server"), error => Debug.LogError("Game server: " + error.Message));
                _container.BindSelf<MachineSpawner>();
                _container.BindSelf<ObjectPool>();
                _container.BindSelf<TargetEntryCache>();
                _container.BindSelf<ActorIndexer>();
                _container.BindSelf<ActorRegistry>();
                _container.BindSelf<MachineEvents>();
                _container.BindSelf<MachineTeleporter>();
                _container.BindSelf<LegView>();
                _container.BindSelf<EventBus>();
                _container.BindSelf<GameEventBus>();
                _container.BindSelf<InputButtonState>();
                _container.BindSelf<PlayerActionState>();
                _container.BindSelf<PlayerInputGate>();
                _container.BindSelf<MachineModelLoader>();
                _container.BindSelf<MachineTracker>();
                _container.BindSelf<LocalPlayerSpawner>();
                _container.BindSelf<WeaponFireController>();
                _container.BindSelf<LoadoutCatalog>();
                _container.BindSelf<HealingSystem>();
                _container.BindSelf<PlayerStateService>();

                var input = new CharacterInputEngine();
                _engines.AddEngine(input);
                _ticker.Add(input);
                _engines.AddComponent(_container.Build<IInputCharacterSource>());
                _container.Build<AIWeaponInputController>();
                HealthEngine health = _container.Inject(new HealthEngine());
                _ticker.Add(health);
                _notifier.AddFrameworkInitializationListener(health);
                _container.Build<WeaponFireEventHandler>();

                _container.Inject(RobotScene.TeleportEffect().GetComponent<MachineTeleportData>());
                _container.Inject(GameObject.Find("FireTiming").GetComponent<FireTimingData>());
                _container.Inject(GameObject.Find("Crosshair").GetComponent<CrosshairWidget>());
                EventBus events = _container.Build<EventBus>();
                events.AddHitListener((type, index, cubes) => Debug.Log("Hit on player " + index + ": " + cubes.Count + " cubes"));
                events.OnPlayerReceivedDamage((shooter, actor, cubes, ignoreShield) => Debug.Log("Actor " + actor + " received damage from actor " + shooter + " on " + cubes.Count + " cubes"));
                events.OnCubesDamaged((shooter, cubes, ignoreShield) => Debug.Log("The local robot received damage from actor " + shooter + " on " + cubes.Count + " cubes"));
                damage.OnPlayerHealthChanged((shooter, actor, change, type) => Debug.Log("Actor " + actor + " health " + change + " from actor " + shooter + ", " + damage.GetPlayerHealthPercentage(type, actor).ToString("P0") + " left"));
                _loader = _container.Build<MachineModelLoader>();
                _loader.AddLoadedListener(OnLoaded);
                _container.Build<LocalPlayerSpawner>().Spawn(0, 0, "pilot", Vector3.zero);
            }

            public void OnContextInitialized()
            {
                _notifier.NotifyFrameworkInitialized();
            }

            public void OnContextDestroyed()
            {
                _notifier.NotifyFrameworkDeinitialized();
                _container.Build<ApiSession>().Disconnect();
                current = null;
            }

            // The second player, in the other team (1), joins as the game server's join event has it: its robot, pooled copy 1, teleports in.
            void OnLoaded()
            {
                _loaded = true;
                _container.Build<BaseStatus>().SetTeamIndex(TargetType.Player, OtherId, 1);
                _container.Build<LocalPlayerSpawner>().SpawnOther(OtherId, OtherIndex, "rival", OtherPosition);
            }

            // fire X Y Z [recoil] | beam X Y Z: the second player's weapon in that cell fires, as the game server tells;
            // damage PLAYER SHOOTER X Y Z AMOUNT: the game server's damage to a player's cell; overclock DAMAGE RECHARGE: the local robot's parts level up;
            // state PRIMARY SECONDARY: the player's state; build: the object BuildGameObjectCommand builds;
            // team TEAM: the second player's team (the local player's is 0).
            internal bool Command(string[] words)
            {
                IObjectBuilder builder = _container.Build<IObjectBuilder>();
                switch (words[0])
                {
                    case "fire":
                    case "beam":
                        var shot = new EventData { Code = WeaponFireEventHandler.Code };
                        Vector3 centre = _container.Build<PlayerSceneRegistry>().GetGameObject(TargetType.Player, OtherIndex).transform.position;
                        shot.Parameters[0] = words[0] == "fire" ? 0 : 1;
                        shot.Parameters[1] = OtherIndex;
                        shot.Parameters[2] = new[] { byte.Parse(words[1]), byte.Parse(words[2]), byte.Parse(words[3]) };
                        shot.Parameters[3] = new[] { centre.x, centre.y, centre.z };
                        shot.Parameters[4] = words.Length > 4 && words[4] == "recoil";
                        shot.Parameters[5] = true;
                        Server.GameServer.Send("battle", shot);
                        return true;
                    case "damage":
                        var hits = new Dictionary<Byte3, int> { { new Byte3(byte.Parse(words[3]), byte.Parse(words[4]), byte.Parse(words[5])), int.Parse(words[6]) } };
                        builder.Build<PlayerDamageCommand>().Inject(new AttackRequest(int.Parse(words[1]), int.Parse(words[2]), hits)).Execute();
                        return true;
                    case "overclock":
                        var level = new OverclockerLevelData { teslaRamDamage = float.Parse(words[1], CultureInfo.InvariantCulture), electroplateRechargeTime = float.Parse(words[2], CultureInfo.InvariantCulture) };
                        foreach (IOverclockerLeveling part in _loader.GetMachine(0).Spawned[0].Root.GetComponentsInChildren<IOverclockerLeveling>(true))
                        {
                            part.LevelUp(level);
                        }
                        return true;
                    case "state":
                        builder.Build<ApplyPlayerStateCommand>().Inject(new PlayerStateDependency(words[1], words[2])).Execute();
                        return true;
                    case "build":
                        builder.Build<BuildGameObjectCommand>().Execute();
                        return true;
                    case "team":
                        _container.Build<BaseStatus>().SetTeamIndex(TargetType.Player, OtherId, int.Parse(words[1]));
                        return true;
                }
                return false;
            }

            // Where each robot stands, how fast it moves, its shield's glow, and whether the nano beam's range indicator shows.
            internal void Report()
            {
                if (!_loaded)
                {
                    return;
                }
                foreach (int index in new[] { 0, OtherIndex })
                {
                    GameObject robot = _loader.GetMachine(index).Spawned[0].Root;
                    if (robot.activeInHierarchy)
                    {
                        Rigidbody body = robot.GetComponent<Rigidbody>();
                        ElectroplateCube plate = robot.GetComponentInChildren<ElectroplateCube>();
                        string glow = plate == null ? "" : ", shield glow " + plate.GetComponent<Renderer>().material.GetFloat("_MasterGlow").ToString("0.00");
                        Debug.Log("t=" + Time.time.ToString("0.00") + " player " + index + " at " + body.position.ToString("F2") + " moving " + body.velocity.ToString("F2") + glow);
                    }
                }
                Debug.Log("Range indicator " + (GameObject.Find("RangeIndicator") != null ? "shown" : "hidden"));
            }
        }
    }
}
