using System.Collections.Generic;

/// <summary>
/// Removes a list's item by moving the last item into its place.
/// </summary>
internal static class ListExtensions
{
    public static void UnorderedRemoveAt<T>(this List<T> list, int index)
    {
        int last = list.Count - 1;
        list[index] = list[last];
        list.RemoveAt(last);
    }
}
