/// <summary>
/// Stands for the strings the game keeps hidden. It returns the id as text and decodes nothing, so
/// both sides that use the same id still meet on the same key.
/// </summary>
internal static class StringDecoder
{
    public static string GetString(int id)
    {
        return id.ToString();
    }
}
