using System;
using UnityEngine;

namespace Utility
{
    /// <summary>
    /// The game's log: it writes through the engine's log, so log listeners see every line.
    /// </summary>
    internal static class Console
    {
        public static void Log(params string[] messages)
        {
            Debug.Log(string.Join(" ", messages));
        }

        public static void LogWarning(string message)
        {
            Debug.LogWarning(message);
        }

        public static void LogError(params string[] messages)
        {
            Debug.LogError(string.Join(" ", messages));
        }

        public static void LogException(Exception exception)
        {
            Debug.LogException(exception);
        }
    }
}
