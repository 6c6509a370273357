// Small replacement for Svelto's DataStructures.FasterList: a list with an indexer, a membership test, plain and unordered removal, and foreach.
using System.Collections.Generic;

namespace Svelto.DataStructures
{
    public class FasterList<T>
    {
        readonly List<T> _items;

        public FasterList()
        {
            _items = new List<T>();
        }

        public FasterList(int initialSize)
        {
            _items = new List<T>(initialSize);
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public T this[int index]
        {
            get { return _items[index]; }
        }

        public void Add(T item)
        {
            _items.Add(item);
        }

        public void AddRange(T[] items)
        {
            _items.AddRange(items);
        }

        public bool Contains(T item)
        {
            return _items.Contains(item);
        }

        public bool Remove(T item)
        {
            return _items.Remove(item);
        }

        // Moves the last item into the removed one's place instead of shifting the rest.
        public bool UnorderredRemove(T item)
        {
            int index = _items.IndexOf(item);
            if (index < 0)
            {
                return false;
            }
            _items[index] = _items[_items.Count - 1];
            _items.RemoveAt(_items.Count - 1);
            return true;
        }

        public void Clear()
        {
            _items.Clear();
        }

        public List<T>.Enumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }
}
