// Stand-in for the Unity engine's Resources: loads the files shipped in the build's Resources folder.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } : null;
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
