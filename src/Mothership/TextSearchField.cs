namespace Mothership
{
    /// <summary>
    /// What the community shop's text search looks in.
    /// </summary>
    internal enum TextSearchField
    {
        NAME,
        CREATOR,
        DESCRIPTION
    }
}
