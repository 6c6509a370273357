// Stand-in for the Unity engine's Resources: loads the files shipped in the build's Resources folder, and builds its prefabs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        // How the host builds each prefab of the build, by its path.
        internal static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();

        // A new instance of a prefab, whose scripts wake once it is whole; one the build lacks comes as a blank object of its name.
        internal static GameObject InstantiatePrefab(string path)
        {
            Func<GameObject> build;
            if (!prefabs.TryGetValue(path, out build))
            {
                return new GameObject(Path.GetFileName(path));
            }
            GameObject instance = null;
            EngineLoop.Load(() => instance = build());
            return instance;
        }

        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } : null;
        }

        // The stand-in keeps no loaded assets, so unloading them leaves only the collection of what is no longer referenced.
        public static AsyncOperation UnloadUnusedAssets()
        {
            GC.Collect();
            Debug.Log("Resources: unloading unused assets");
            return new AsyncOperation();
        }

        public static T[] FindObjectsOfTypeAll<T>()
        {
            var found = new System.Collections.Generic.List<T>();
            foreach (GameObject go in EngineLoop.objects)
            {
                found.AddRange(go.GetComponents<T>());
            }
            return found.ToArray();
        }
    }
}
