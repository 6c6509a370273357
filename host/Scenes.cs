// The scenes the host can start, by name.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace Host
{
    public static class Scenes
    {
        public static readonly Dictionary<string, Scene> All = new Dictionary<string, Scene>
        {
            { "core", Core() },
        };

        // The engine's core: the main-thread hand-off, a rotating object and a billboard facing the camera.
        static Scene Core()
        {
            Transform spinner = null;
            Transform billboard = null;
            return new Scene
            {
                Build = () =>
                {
                    var camera = new GameObject("Camera", typeof(Camera));
                    camera.transform.position = new Vector3(0f, 2f, -10f);
                    spinner = new GameObject("Spinner", typeof(ContinuousRotation)).transform;
                    billboard = new GameObject("Billboard", typeof(LookAtCamera)).transform;
                    billboard.position = new Vector3(4f, 0f, 0f);
                },
                Started = () =>
                {
                    MainThreadCaller.Init();
                    int mainThread = Thread.CurrentThread.ManagedThreadId;
                    var worker = new Thread(() => MainThreadCaller.Instance.PushAction(() =>
                        Debug.Log("main-thread action ran in frame " + Time.frameCount + " on the main thread: " + (Thread.CurrentThread.ManagedThreadId == mainThread))));
                    worker.Start();
                    worker.Join();
                    Debug.Log("worker thread queued an action");
                },
                Report = () =>
                {
                    Debug.Log("t=" + Time.time.ToString("0.00") + " Spinner yaw " + spinner.eulerAngles.y.ToString("0.0")
                        + ", Billboard rotation " + billboard.eulerAngles + " forward " + billboard.forward);
                },
            };
        }
    }
}
