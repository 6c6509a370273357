/*
 * Keeps only the 20 most recent printed messages in a shared static list, which callers read
 * through a read-only view.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

public static class EdsConsole
{
    private static List<string> data_ = new List<string>();

    public static ReadOnlyCollection<string> GetData()
    {
        return data_.AsReadOnly();
    }

    public static void Print(string message)
    {
        data_.Add(message);

        if (data_.Count > 20)
        {
            // Drops the oldest entries from the front; at 21 messages, one is removed.
            data_.RemoveRange(0, data_.Count - 20);
        }
    }
}
