// Small replacement for Wintellect.PowerCollections.Set: a set of distinct items (Add, Contains).
using System.Collections.Generic;

namespace Wintellect.PowerCollections
{
    public class Set<T> : HashSet<T>
    {
    }
}
