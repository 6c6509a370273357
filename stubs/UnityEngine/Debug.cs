// Stand-in for the Unity engine's Debug: the log, written to standard output; debug lines are drawn only in the editor, so here not at all.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static void Write(string kind, object message, LogType type = LogType.Log, string stackTrace = "")
        {
            Console.WriteLine(kind + message);
            Application.Report(message + "", stackTrace, type);
        }

        public static void Log(object message)
        {
            Write("", message);
        }

        public static void Log(object message, Object context)
        {
            Write("", message);
        }

        public static void LogWarning(object message)
        {
            Write("Warning: ", message, LogType.Warning);
        }

        public static void LogWarning(object message, Object context)
        {
            Write("Warning: ", message, LogType.Warning);
        }

        public static void LogError(object message)
        {
            Write("Error: ", message, LogType.Error);
        }

        public static void LogError(object message, Object context)
        {
            Write("Error: ", message, LogType.Error);
        }

        public static void LogException(Exception exception)
        {
            Write("Exception: ", exception.GetType().Name + ": " + exception.Message, LogType.Exception, exception.StackTrace ?? "");
        }

        public static void LogFormat(string format, params object[] args)
        {
            Write("", string.Format(format, args));
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }
}
