// The debug scene: the text console and its on-screen render, a console's prompt in front of the camera, a DrawLag marker, the memory profiler and a gizmo drawer.
using System.Globalization;
using Svelto.Context;
using UnityEngine;

namespace Host
{
    static class DebugScene
    {
        public static Scene Create()
        {
            Transform camera = null;
            return new Scene
            {
                Build = () =>
                {
                    var cameraObject = new GameObject("Camera", typeof(Camera)) { tag = "MainCamera" };
                    camera = cameraObject.transform;
                    new GameObject("ConsoleRender").AddComponent<EdsConsoleRender>();
                    var terminal = new GameObject("Terminal");
                    terminal.transform.position = new Vector3(0f, 0f, 5f);
                    terminal.AddComponent<ConsolePrefabHolder>().prefab = new GameObject("ConsolePrefab");
                    terminal.GetComponent<ConsolePrefabHolder>().prefab.SetActive(false);
                    ConsolePrompt prompt = new GameObject("Prompt").AddComponent<ConsolePrompt>();
                    prompt.promptTarget = terminal;
                    prompt.angle = 30f;
                    prompt.distance = 10f;
                    prompt.consoleType = ConsoleType.Normal;
                    prompt.GameObjectFactory = new GameObjectFactory();
                    new GameObject("DrawLag").AddComponent<DrawLag>().lifeTime = 1f;
                    new GameObject("MemoryProfiler").AddComponent<MemoryProfilerInterface>();
                    new GameObject("Gizmo").AddComponent<DrawGizmoBehaviour>();
                },
                Started = () =>
                {
                    Object.FindObjectOfType<DrawGizmoBehaviour>().EnqueueInstant(() => Gizmos.DrawLine(Vector3.zero, new Vector3(0f, 0f, 5f)));
                },
                Command = words =>
                {
                    switch (words[0])
                    {
                        case "print":
                            EdsConsole.Print(string.Join(" ", words, 1, words.Length - 1));
                            return true;
                        case "turn":
                            camera.Rotate(0f, float.Parse(words[1], CultureInfo.InvariantCulture), 0f);
                            return true;
                    }
                    return false;
                },
                Report = () =>
                {
                    foreach (var label in GUI.labels)
                    {
                        Debug.Log("GUI label at " + label.Key.y + ": " + label.Value);
                    }
                },
            };
        }
    }
}
