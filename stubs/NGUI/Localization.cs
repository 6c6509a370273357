// Stand-in for the NGUI library's Localization: its key lookup; no language file is loaded.
public static class Localization
{
    // NGUI returns the key itself for a key that the loaded language does not hold.
    public static string Get(string key)
    {
        return key;
    }
}
