// Stand-in for the Unity engine's immediate-mode GUI: GUI.Label holds what each OnGUI pass of the frame draws.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        // The labels of the frame's OnGUI pass, with where they are drawn.
        internal static readonly List<KeyValuePair<Rect, string>> labels = new List<KeyValuePair<Rect, string>>();

        public static void Label(Rect position, string text)
        {
            labels.Add(new KeyValuePair<Rect, string>(position, text));
        }
    }
}
