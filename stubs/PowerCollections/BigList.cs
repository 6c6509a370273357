// Small replacement for Wintellect.PowerCollections.BigList: a list with the members the game calls (Add, IndexOf, Count, the indexer).
using System.Collections.Generic;

namespace Wintellect.PowerCollections
{
    public class BigList<T> : List<T>
    {
    }
}
