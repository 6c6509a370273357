// Runs a scene: builds its root objects, runs the frame loop fed by the input script, then prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static class Runner
    {
        const int FramesWithoutScript = 100;
        const int FramesAfterScript = 10;

        static string _firstScene;
        static Scene _scene;

        // Script lines: wait N | key KEY N | axis NAME VALUE N | type OBJECT TEXT | click OBJECT | steam on | restart | store PATH JSON | mode MODE | as NAME ACTION | lobby ACTION | # comment
        public static void Run(string sceneName, string script)
        {
            Time.Reset();
            // A new start of the program: only the scene's own prefabs.
            Resources.prefabs.Clear();
            _firstScene = sceneName;
            // The server's data, the game mode the lobby chose and the Steam client are set before the scene opens, wherever their lines stand.
            GameModeProvider.SetGameModeType(GameModeType.Normal);
            foreach (string raw in script.Split('\n'))
            {
                string[] words = raw.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 2 && words[0] == "mode")
                {
                    GameModeProvider.SetGameModeType((GameModeType)Enum.Parse(typeof(GameModeType), words[1]));
                }
                if (words.Length == 2 && words[0] == "steam")
                {
                    Steamworks.SteamAPI.clientRunning = words[1] == "on";
                }
                if (words.Length == 3 && words[0] == "store")
                {
                    string[] path = words[1].Split('.');
                    System.Text.Json.Nodes.JsonNode node = Server.GameServer.Store;
                    for (int i = 0; i < path.Length - 1; i++)
                    {
                        node = node is System.Text.Json.Nodes.JsonArray ? node[int.Parse(path[i])] : node[path[i]];
                    }
                    string last = path[path.Length - 1];
                    System.Text.Json.Nodes.JsonNode value = System.Text.Json.Nodes.JsonNode.Parse(words[2]);
                    if (node is System.Text.Json.Nodes.JsonArray list)
                    {
                        list[int.Parse(last)] = value;
                    }
                    else
                    {
                        node[last] = value;
                    }
                }
            }
            Open(sceneName);
            if (script.Trim().Length == 0)
            {
                Frames(FramesWithoutScript);
            }
            foreach (string raw in script.Split('\n'))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#") || Application.quitRequested)
                {
                    continue;
                }
                Console.WriteLine("> " + line);
                Command(line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries));
            }
            Frames(FramesAfterScript);
            PrintScreen();
            EngineLoop.Unload(true);
            Application.quitRequested = false;
            Steamworks.SteamAPI.clientRunning = false;
        }

        // Builds a scene's objects; those of the scene before go, but for the ones kept on load.
        static void Open(string sceneName)
        {
            Console.WriteLine("scene " + sceneName);
            EngineLoop.Unload(false);
            _scene = Scenes.All[sceneName];
            EngineLoop.Load(_scene.Build);
            _scene.Started?.Invoke();
            // The first frame runs Start before any input arrives, as in the engine.
            EngineLoop.Frame();
        }

        static void Command(string[] words)
        {
            switch (words[0])
            {
                case "wait":
                    Frames(int.Parse(words[1]));
                    break;
                case "key":
                    KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1]);
                    Input.SetKey(key, true);
                    Frames(words.Length > 2 ? int.Parse(words[2]) : 1);
                    Input.SetKey(key, false);
                    Frames(1);
                    break;
                case "axis":
                    // The name may hold a space ("Mouse X"): the value and the frame count are the last words.
                    var rest = new List<string>((words[1] + " " + words[2]).Split(' '));
                    int frames = 1;
                    float unused;
                    if (rest.Count > 2 && float.TryParse(rest[rest.Count - 2], NumberStyles.Float, CultureInfo.InvariantCulture, out unused))
                    {
                        frames = int.Parse(rest[rest.Count - 1]);
                        rest.RemoveAt(rest.Count - 1);
                    }
                    string axis = string.Join(" ", rest.GetRange(0, rest.Count - 1));
                    Input.SetAxis(axis, float.Parse(rest[rest.Count - 1], CultureInfo.InvariantCulture));
                    Frames(frames);
                    Input.SetAxis(axis, 0f);
                    break;
                case "type":
                    Send(words[1], "OnInput", words.Length > 2 ? words[2].Replace("\\n", "\n") : "");
                    Frames(1);
                    break;
                case "click":
                    Send(words[1], "OnClick", null);
                    Frames(1);
                    break;
                case "steam":
                case "store":
                case "mode":
                    break;
                case "lobby":
                    // The lobby's part: lobby match | lobby block SECONDS | lobby drop.
                    Server.GameServer.LobbyAct(words[1] + (words.Length > 2 ? " " + words[2] : ""));
                    Frames(1);
                    break;
                case "as":
                    // Another player's action on the servers: as NAME ACTION.
                    Server.GameServer.Act(words[1], words[2]);
                    Frames(1);
                    break;
                case "restart":
                    // The program starts again, at the run's first scene.
                    EngineLoop.Unload(true);
                    Open(_firstScene);
                    break;
                default:
                    if (_scene.Command == null || !_scene.Command(words))
                    {
                        Console.WriteLine("unknown script command: " + words[0]);
                    }
                    break;
            }
        }

        // NAME#N stands for the Nth active object of that name. The object typed into or clicked is
        // selected, as a press selects it in the user interface.
        static void Send(string objectName, string message, object value)
        {
            GameObject target = Find(objectName);
            if (target == null)
            {
                Console.WriteLine("no active object named " + objectName);
                return;
            }
            UICamera.selectedObject = target;
            target.SendMessage(message, value);
        }

        static GameObject Find(string objectName)
        {
            int hash = objectName.LastIndexOf('#');
            int nth;
            if (hash < 0 || !int.TryParse(objectName.Substring(hash + 1), out nth))
            {
                return GameObject.Find(objectName);
            }
            string name = objectName.Substring(0, hash);
            foreach (GameObject go in EngineLoop.objects)
            {
                if (go.name == name && go.activeInHierarchy && --nth == 0)
                {
                    return go;
                }
            }
            return null;
        }

        static void Frames(int count)
        {
            for (int i = 0; i < count && !Application.quitRequested; i++)
            {
                EngineLoop.Frame();
                if (_scene.Report != null && Time.frameCount % Scene.ReportEvery == 0)
                {
                    _scene.Report();
                }
                string requested = SceneManager.requested;
                SceneManager.requested = null;
                if (requested == null)
                {
                    continue;
                }
                string known = Scenes.Find(requested);
                if (known == null)
                {
                    Console.WriteLine("scene " + requested + " is not in this build");
                }
                else
                {
                    Open(known);
                }
            }
        }

        static void PrintScreen()
        {
            Console.WriteLine("--- screen ---");
            foreach (GameObject go in EngineLoop.objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    Print(go, "");
                }
            }
        }

        static void Print(GameObject go, string indent)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            var parts = new List<string>();
            foreach (Component c in go.GetComponents<Component>())
            {
                // A disabled behaviour shows nothing.
                if (c is Transform || c is Behaviour b && !b.enabled)
                {
                    continue;
                }
                string text = Text(c);
                parts.Add(text == null ? c.GetType().Name : c.GetType().Name + " \"" + text + "\"");
            }
            Console.WriteLine(indent + go.name + (parts.Count > 0 ? " [" + string.Join(", ", parts) + "]" : ""));
            for (int i = 0; i < go.transform.childCount; i++)
            {
                Print(go.transform.GetChild(i).gameObject, indent + "  ");
            }
        }

        // A label's text or an input's value, for any component that shows one.
        static string Text(Component c)
        {
            PropertyInfo property = c.GetType().GetProperty("text", typeof(string)) ?? c.GetType().GetProperty("value", typeof(string));
            if (property != null)
            {
                return (string)property.GetValue(c);
            }
            FieldInfo field = c.GetType().GetField("text");
            return field != null && field.FieldType == typeof(string) ? (string)field.GetValue(c) : null;
        }
    }
}
