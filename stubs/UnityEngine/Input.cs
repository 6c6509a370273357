// Stand-in for the Unity engine's Input: keys and axes held as the host's input script says.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> _heldLastFrame = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();

        internal static void SetKey(KeyCode key, bool held)
        {
            if (held)
            {
                _held.Add(key);
            }
            else
            {
                _held.Remove(key);
            }
        }

        internal static void SetAxis(string axisName, float value)
        {
            _axes[axisName] = value;
        }

        internal static void EndFrame()
        {
            _heldLastFrame.Clear();
            _heldLastFrame.UnionWith(_held);
        }

        public static bool GetKey(KeyCode key)
        {
            return _held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return _held.Contains(key) && !_heldLastFrame.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return !_held.Contains(key) && _heldLastFrame.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            float value;
            return _axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static float GetAxisRaw(string axisName)
        {
            return GetAxis(axisName);
        }
    }
}
