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

    public static string Get(string key)
    {
        return _values[key];
    }
}
