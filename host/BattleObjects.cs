// The battle's scene objects under its context, as the level and HUD prefabs hold them: the main camera, the minimap's corners, the spawn
// effect, the spot cooldown and spotted marker, the nano beam's crosshair widget, a headlight, the battle stats screen, the exit dialog (built by `exit`), the victory label
// prefab, a far robot that goes kinematic out of view, and in practice three bots (the robots they carry are the game's); and the script lines spot, state, exit and camera.
// Beside the far robot a rotor robot whose rotor's scripts pause out of view; in battle a spectators-only view, kept hidden.
using System.Globalization;
using System.Reflection;
using Simulation;
using Simulation.SinglePlayer;
using Svelto.SignalChain;
using UnityEngine;

namespace Host
{
    static class BattleObjects
    {
        static T Add<T>(string name, Transform parent) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            return go.AddComponent<T>();
        }

        public static void Add(Transform context, bool practice)
        {
            Camera camera = Add<Camera>("Main Camera", context);
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0f, 5f, -20f);

            MinimapLevelData minimap = Add<MinimapLevelData>("Minimap", context);
            minimap.bottomRight = Add<Transform>("BottomRight", minimap.transform);
            minimap.bottomRight.position = new Vector3(100f, 0f, -100f);
            minimap.topLeft = Add<Transform>("TopLeft", minimap.transform);
            minimap.topLeft.position = new Vector3(-100f, 0f, 100f);
            minimap.minimapTexture = new Texture2D(256, 256);

            SpawnEffectData spawn = Add<SpawnEffectData>("SpawnEffect", context);
            spawn.spawnEffectPrefab = new GameObject("SpawnFlash");
            spawn.spawnAudioEffect = "SpawnSound";

            SpotCooldownDisplay spot = Add<SpotCooldownDisplay>("SpotCooldown", context);
            spot.gameObject.AddComponent<Animation>();
            spot.AnimationRoot = spot.gameObject;
            spot.CooldownAnimation = "SpotCooldown";
            spot.TimeLabel = Add<UILabel>("SpotTime", spot.transform);
            Add<SpottedMarkerView>("SpottedMarker", context).Marker = Add<UILabel>("SpottedLabel", context);

            HeadLightSwitch headLight = Add<HeadLightSwitch>("HeadLight", context);
            headLight.light = headLight.gameObject.AddComponent<Light>();
            headLight.projector = headLight.gameObject.AddComponent<Projector>();
            headLight.light.enabled = headLight.projector.enabled = false;

            PanelScreen stats = Add<PanelScreen>("BattleStats", context);
            stats.screen = GuiScreens.BattleStatsScreen;
            stats.style = TopBarStyle.OffScreen;
            stats.gameObject.SetActive(false);
            Scenes.ChatWidget(context);
            WeaponsScene.Crosshair(context);

            Resources.prefabs[StringDecoder.GetString(28927315)] = () =>
            {
                var label = new GameObject("VictoryLabel");
                label.AddComponent<Animation>().Play("VictoryLabel");
                typeof(VictoryLabelSetter).GetField("victoryLabel", BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(label.AddComponent<VictoryLabelSetter>(), Add<UILabel>("Text", label.transform));
                return label;
            };

            // A robot far ahead: out of view or past the set distance its body goes kinematic.
            Rigidbody far = Add<Rigidbody>("FarRobot", context);
            far.position = new Vector3(0f, 0.5f, 40f);
            far.gameObject.AddComponent<BoxCollider>();
            far.gameObject.AddComponent<ToggleKinematicOnVisibility>().InitialiseKinematicOnVisibilitySettings(new KinematicOnVisibilitySettings
            {
                cameraLowerInactivityDistance = 10f,
                cameraUpperInactivityDistance = 15f,
                maxCameraActivityDistance = 200f,
            });
            // A rotor robot beside it: out of view or past the set distance its rotor's scripts are paused.
            Rigidbody rotorRobot = Add<Rigidbody>("FarRotorRobot", context);
            rotorRobot.position = new Vector3(5f, 0.5f, 40f);
            rotorRobot.gameObject.AddComponent<BoxCollider>();
            CubeRotor rotor = Add<CubeRotor>("Rotor", rotorRobot.transform);
            rotor.graphics = new RotorGraphics();
            rotor.dragCurve = new AnimationCurve();
            rotorRobot.gameObject.AddComponent<ToggleScriptsOnVisibility>().InitialiseScriptsOnVisibilitySettings(new ScriptsOnVisibilitySettings
            {
                cameraLowerInactivityDistance = 10f,
                cameraUpperInactivityDistance = 15f,
                maxCameraActivityDistance = 200f,
            });
            if (!practice)
            {
                // Shown to spectators only; saved hidden, as the HUD prefab holds it.
                Add<EnableOnSpectatorMode>("SpectatorView", context).gameObject.SetActive(false);
            }

            if (practice)
            {
                Bot(context, "Bot1", new Vector3(10f, 0.5f, 10f), 13.5f);
                Bot(context, "Bot2", new Vector3(-10f, 0.5f, 10f), 30f);
                Bot(context, "Bot3", new Vector3(2f, 0.5f, 15f), 60f);
            }
        }

        // A bot with its lifetime; a bot left standing for respawnAfterStuck seconds is removed too.
        static void Bot(Transform context, string name, Vector3 at, float lifeTime)
        {
            Rigidbody body = Add<Rigidbody>(name, context);
            body.position = at;
            body.gameObject.AddComponent<BoxCollider>();
            AIMind mind = body.gameObject.AddComponent<AIMind>();
            mind.speed = name == "Bot1" ? 5f : 0f;
            RemoveAIAfterDelay remove = body.gameObject.AddComponent<RemoveAIAfterDelay>();
            remove.mind = mind;
            remove.totalLifeTime = lifeTime;
            remove.respawnAfterStuck = name == "Bot3" ? lifeTime : 3f;
            remove.respawnDistance = 1f;
        }

        // The script lines of the battle scenes.
        public static bool Command(string[] words)
        {
            words = string.Join(" ", words).Split(' ');
            switch (words[0])
            {
                case "spot":
                    Server.GameServer.Spot(Float(words[1]), Float(words[2]));
                    break;
                case "state":
                    Server.GameServer.PlayerState(words[1], words[2]);
                    break;
                case "exit":
                    // The pause menu's quit button builds the exit dialog, with its buttons ExitConfirmButton and ExitCancelButton.
                    GameObject context = GameObject.Find("Context");
                    ExitPlanetDialog dialog = Add<ExitPlanetDialog>("ExitPlanetDialog", context.transform);
                    foreach (ButtonType type in new[] { ButtonType.Confirm, ButtonType.Cancel })
                    {
                        UIButton button = Add<UIButton>("Exit" + type + "Button", dialog.transform);
                        EventDelegate.Add(button.onClick, () => new SignalChain(dialog.transform).Send(type));
                    }
                    Container(context).Inject(dialog);
                    break;
                case "camera":
                    Camera.main.transform.position = new Vector3(Float(words[1]), Float(words[2]), Float(words[3]));
                    Camera.main.transform.rotation = Quaternion.Euler(0f, words.Length > 4 ? Float(words[4]) : 0f, 0f);
                    break;
                default:
                    return false;
            }
            EngineLoop.Frame();
            return true;
        }

        static float Float(string text)
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        // The context's container, which injects what the context's objects build.
        static Svelto.IoC.IContainer Container(GameObject context)
        {
            UnityContext holder = context.GetComponent<UnityContext>();
            object root = holder.GetType().BaseType.GetField("_root", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(holder);
            return (Svelto.IoC.IContainer)typeof(MainSimulation).GetField("container", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(root);
        }
    }
}
