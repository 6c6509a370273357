namespace Mothership
{
    /// <summary>
    /// The orders the community shop lists its robots in.
    /// </summary>
    internal enum ItemSortMode
    {
        ADDED,
        COST,
        CPU,
        RATING
    }
}
