using System.Collections.Generic;

/// <summary>
/// Time-stamped states kept in the order they came.
/// </summary>
internal sealed class FrameSeries<T>
{
    private readonly List<T> _items = new List<T>();

    public int Count()
    {
        return _items.Count;
    }

    public T Get(int index)
    {
        return _items[index];
    }
}
