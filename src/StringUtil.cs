/// <summary>
/// String helpers shared by the game's checks.
/// </summary>
internal static class StringUtil
{
    public static bool ContainsAny(string text, string[] tokens)
    {
        foreach (string token in tokens)
        {
            if (text.Contains(token))
            {
                return true;
            }
        }
        return false;
    }
}
