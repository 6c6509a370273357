namespace Mothership
{
    /// <summary>
    /// How the community shop's text search matches the text.
    /// </summary>
    internal enum TextSearchMode
    {
        CONTAINS,
        STARTS_WITH,
        EXACT
    }
}
