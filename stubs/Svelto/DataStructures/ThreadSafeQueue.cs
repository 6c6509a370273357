// Small replacement for Svelto's DataStructures.ThreadSafeQueue: a queue any thread may fill and one thread drains.
using System.Collections.Generic;

namespace Svelto.DataStructures
{
    public class ThreadSafeQueue<T>
    {
        readonly Queue<T> _queue = new Queue<T>();

        public int Count
        {
            get { lock (_queue) return _queue.Count; }
        }

        public void Enqueue(T item)
        {
            lock (_queue) _queue.Enqueue(item);
        }

        public List<T> DequeueAll()
        {
            lock (_queue)
            {
                var items = new List<T>(_queue);
                _queue.Clear();
                return items;
            }
        }
    }
}
