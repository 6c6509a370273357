using System.Collections.Generic;

/// <summary>
/// Texts registered by key at start-up.
/// </summary>
internal sealed class LocalizationService
{
    private static LocalizationService _instance;

    private readonly Dictionary<string, string> _strings = new Dictionary<string, string>();

    public static LocalizationService GetInstance()
    {
        if (_instance == null)
        {
            _instance = new LocalizationService();
        }
        return _instance;
    }

    public void AddStrings(Dictionary<string, string> strings)
    {
        foreach (KeyValuePair<string, string> pair in strings)
        {
            _strings[pair.Key] = pair.Value;
        }
    }
}
