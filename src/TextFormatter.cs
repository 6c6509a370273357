using System.Collections.Generic;

/// <summary>
/// Formats text for the labels: a player's name is shown as typed, its opening brackets escaped
/// so that the label reads no colour or style markup in it. It also holds what the match's texts
/// name: the game server's name, address and slots, and the match's data bundles.
/// </summary>
internal static class TextFormatter
{
    private static readonly List<DataBundle> _bundles = new List<DataBundle>();

    public static string ServerName;
    public static string ServerAddress;
    public static int Slots;

    public static string FormatName(string name)
    {
        return name.Replace("[", "[[]");
    }

    public static void Reset()
    {
        ServerName = null;
        ServerAddress = null;
        Slots = 0;
    }

    public static void ClearBundles()
    {
        _bundles.Clear();
    }

    public static void AddBundle(DataBundle bundle)
    {
        _bundles.Add(bundle);
    }
}
