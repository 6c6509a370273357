using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands every engine log message, with the time it was logged, to the loggers added here.
/// </summary>
internal static class UnityLoggerCallback
{
    private static readonly List<Action<string, string, LogType, string>> _loggers = new List<Action<string, string, LogType, string>>();

    static UnityLoggerCallback()
    {
        Application.logMessageReceived += (condition, stackTrace, type) =>
        {
            string timestamp = DateTime.UtcNow.ToString("HH:mm:ss.fff");
            foreach (var logger in _loggers.ToArray())
            {
                logger(condition, stackTrace, type, timestamp);
            }
        };
    }

    public static void AddLogger(Action<string, string, LogType, string> logger)
    {
        _loggers.Add(logger);
    }

    public static void RemoveLogger(Action<string, string, LogType, string> logger)
    {
        _loggers.Remove(logger);
    }
}
