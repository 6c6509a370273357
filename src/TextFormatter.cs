/// <summary>
/// Formats text for the labels: a player's name is shown as typed, its opening brackets escaped
/// so that the label reads no colour or style markup in it.
/// </summary>
internal static class TextFormatter
{
    public static string FormatName(string name)
    {
        return name.Replace("[", "[[]");
    }
}
