using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the client's settings (Resources/Config.txt, one key=value a line) at start-up.
/// </summary>
internal static class ConfigInitializer
{
    private static readonly Dictionary<string, string> _values = new Dictionary<string, string>();

    public static void Initialize()
    {
        _values.Clear();
        TextAsset config = Resources.Load("Config") as TextAsset;
        foreach (string line in config.text.Split('\n'))
        {
            int separator = line.IndexOf('=');
            if (separator > 0)
            {
                _values[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
            }
        }
    }

    /// <summary>
    /// A scene started by itself, without the start-up, reads the settings on first use.
    /// </summary>
    public static string Get(string key)
    {
        if (_values.Count == 0)
        {
            Initialize();
        }
        return _values[key];
    }
}
