// Small replacement for Svelto's LeftLeaningKeyedRedBlackTree: a sorted set of keys that gives up its minimum.
using System;
using System.Collections.Generic;

public class LeftLeaningKeyedRedBlackTree<TKey> where TKey : IComparable<TKey>
{
    readonly SortedSet<TKey> _keys = new SortedSet<TKey>();

    public int Count
    {
        get { return _keys.Count; }
    }

    public TKey MinimumKey
    {
        get { return _keys.Min; }
    }

    // A key equal to one already held is not added twice.
    public void Add(TKey key)
    {
        _keys.Add(key);
    }

    public bool Remove(TKey key)
    {
        return _keys.Remove(key);
    }
}
