/*
 * Holds a list of item entries in a public field that starts out null.
 */
using System.Collections.Generic;
#pragma warning disable 0414
#pragma warning disable 1591
internal sealed class ItemCollection
{
    public List<ItemEntry> Entries;
}
