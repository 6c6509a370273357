// The robot scene: the signed-in player's current garage robot is built from its layout, weighed, spawned and driven by the script's keys and axes.
using System.Collections.Generic;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.ES.Legacy;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Ticker;
using UnityEngine;

namespace Host
{
    static class RobotScene
    {
        // The spawn point the robot is put on, and the network id and index the match gives the local player.
        static readonly Vector3 SpawnPoint = new Vector3(20f, 0f, 30f);
        const int PlayerId = 7;
        const int PlayerIndex = 0;

        public static Scene Create()
        {
            return new Scene
            {
                Build = () =>
                {
                    SignIn();
                    MovementScenes.Parts();
                    var camera = new GameObject("Main Camera").AddComponent<Camera>();
                    camera.tag = "MainCamera";
                    camera.transform.position = SpawnPoint + new Vector3(0f, 5f, -20f);
                    new GameObject("Context").AddComponent<RobotContext>();
                },
                Report = () => RobotRoot.current?.Report(),
            };
        }

        // The robot's scenes start signed in as pilot, as the login leaves it.
        internal static void SignIn()
        {
            ConfigInitializer.Initialize();
            Dictionary<string, object> response;
            Server.GameServer.SignIn("pilot", "Sk1es-Open", out response);
            var connect = (Dictionary<string, object>)response["PlayerIOConnect"];
            ConnectionManager.GetInstance().AuthenticateWithToken((string)connect["type"], (string)connect["token"],
                client => Debug.Log("Signed in as " + client.ConnectUserId), error => Debug.LogError(error.Message));
            if (Time.frameCount == 0)
            {
                // Started by itself: the sign-in is answered before the scene's clock starts, so the match's session connects.
                EngineLoop.Frame();
                Time.Reset();
            }
        }

        // The teleport effect the robot spawns with: its data and the hidden explosion it shows.
        internal static GameObject TeleportEffect()
        {
            var teleport = new GameObject("MachineTeleport").AddComponent<MachineTeleportData>();
            teleport.ExplosionPrefab = new GameObject("TeleportEffect");
            teleport.ExplosionPrefab.SetActive(false);
            return teleport.gameObject;
        }

        sealed class RobotContext : UnityContext<RobotRoot>
        {
        }

        // What the battle's composition root holds for a robot: the container with its bindings, the engines root and the ticker.
        sealed class RobotRoot : ICompositionRoot
        {
            internal static RobotRoot current;

            readonly ContextNotifier _notifier = new ContextNotifier();
            readonly EnginesRoot _engines = new EnginesRoot();
            readonly UnityTicker _ticker = new UnityTicker();
            ContextContainer _container;
            MachineModelLoader _loader;
            Rigidbody _body;
            float[] _lastInput;

            public void OnContextCreated(UnityContext contextHolder)
            {
                current = this;
                _container = new ContextContainer(_notifier);
                var catalog = new CubeCatalog();
                var players = new PlayerSceneRegistry();
                var status = new BaseStatus();
                _container.Bind<ICubeCatalog>().AsSingle(catalog);
                _container.Bind<ICubeDamageTable>().AsSingle(catalog);
                _container.Bind<IServiceRequestFactory>().AsSingle<ServiceRequestFactory>();
                _container.Bind<NetworkEventSink>().AsSingle<SimulationNetworkController>();
                // The match's session with the game server the lobby names, as an online battle connects it.
                var match = new GamePhotonPeer((string)Server.GameServer.Store["lobby"]["address"]);
                _container.Bind<ApiSession>().AsSingle(match);
                match.Login(result => Debug.Log("Connected to the game server"), error => Debug.LogError("Game server: " + error.Message));
                _container.Bind<IEntitySystemContext>().AsSingle(new EntitySystemContext(_engines));
                _container.Bind<IObjectBuilder>().AsSingle(new ObjectBuilder(_container));
                _container.Bind<PlayerSceneRegistry>().AsSingle(players);
                _container.Bind<IPlayerBodyProvider>().AsSingle(players);
                _container.Bind<BaseStatus>().AsSingle(status);
                _container.Bind<IPlayerValidator>().AsSingle(status);
                _container.Bind<ILevelState>().AsSingle<LevelState>();
                _container.Bind<IMachineTeleportAudio>().AsSingle<MachineTeleportAudioFabric>();
                _container.Bind<IInputCharacterSource>().AsSingle<CharacterInputComponent>();
                _container.BindSelf<MachineSpawner>();
                _container.BindSelf<ObjectPool>();
                _container.BindSelf<TargetEntryCache>();
                _container.BindSelf<ActorIndexer>();
                _container.BindSelf<ActorRegistry>();
                _container.BindSelf<MachineEvents>();
                _container.BindSelf<MachineTeleporter>();
                _container.BindSelf<LegView>();
                _container.BindSelf<EventBus>();
                _container.BindSelf<InputButtonState>();
                _container.BindSelf<PlayerActionState>();
                _container.BindSelf<PlayerInputGate>();
                _container.BindSelf<MachineModelLoader>();
                _container.BindSelf<LocalPlayerSpawner>();
                _container.Bind<BattleServices>().AsSingle(new BattleServices());

                var input = new CharacterInputEngine();
                _engines.AddEngine(input);
                _ticker.Add(input);
                _engines.AddComponent(_container.Build<IInputCharacterSource>());
                _engines.AddComponent(_container.Build<FirstInputDetector>());
                MachineTracker tracker = _container.Build<MachineTracker>();
                tracker.AddUpdateListener(OnMachineUpdated);
                _engines.AddComponent(tracker);
                _ticker.Add(tracker);
                _engines.AddComponent(_container.Build<CharacterInputHandler>());

                _container.Inject(TeleportEffect().GetComponent<MachineTeleportData>());

                ((LevelState)_container.Build<ILevelState>()).AddSpawnListener(spawns => Debug.Log("Level: spawn " + spawns));
                _container.Build<EventBus>().AddPlayerSpawnedListener(id => Debug.Log("Inventory: player " + id + " spawned"));
                _loader = _container.Build<MachineModelLoader>();
                _loader.AddLoadedListener(Describe);
                _container.Build<LocalPlayerSpawner>().Spawn(PlayerId, PlayerIndex, "pilot", SpawnPoint);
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

            // The pooled robot 0, which becomes the local player's: its layout, bounds and weighing.
            void Describe()
            {
                MatchMachine machine = _loader.GetMachine(0);
                SpawnedMachine built = machine.Spawned[0];
                GameObject root = built.Root;
                _body = root.GetComponent<Rigidbody>();
                Debug.Log("Robot " + root.name + ": " + machine.Model.GetMachineMap().GetCubeCount() + " cubes in the layout, " + built.Cubes.Count + " joined, bounds centre " + built.Info.MachineCenter + " size " + built.Info.MachineSize);
                Debug.Log("Mass " + _body.mass + ", centre of mass " + _body.centerOfMass.ToString("F3") + ", inertia " + _body.inertiaTensor.ToString("F3")
                    + ", principal axes turned " + _body.inertiaTensorRotation.eulerAngles.ToString("F1"));
            }

            void OnMachineUpdated(MachineUpdateInfo update, float progress)
            {
                float[] data = update.Input.data;
                if (_lastInput == null || !System.Linq.Enumerable.SequenceEqual(_lastInput, data))
                {
                    _lastInput = data;
                    Debug.Log("Machine " + update.MachineId + " (" + update.Machine.name + ") input: " + string.Join(" ", data) + ", cubes left " + progress.ToString("P0"));
                }
            }

            // The body's state as a body sync packet sends it, and as the packet gives it back.
            internal void Report()
            {
                if (_body == null)
                {
                    return;
                }
                byte[] bytes = new BodySyncPacket(_body, _body.position, Vector3.zero, Time.time).Serialize();
                var restored = new BodySyncPacket(bytes);
                Debug.Log("t=" + Time.time.ToString("0.00") + " robot at " + _body.position.ToString("F3") + " turned " + _body.rotation.eulerAngles.ToString("F1")
                    + "; body sync " + bytes.Length + " bytes gives back " + restored.bodyState.position.ToString("F3") + " turned " + restored.bodyState.rotation.eulerAngles.ToString("F1"));
            }
        }
    }
}
