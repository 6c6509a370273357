using System.Collections.Generic;

/// <summary>
/// The signed-in account's name and tags.
/// </summary>
internal static class PlayerIOSession
{
    public static string Username { get; private set; }

    public static List<object> Tags { get; private set; }

    public static void StoreAccountInfo(string username, List<object> tags = null)
    {
        Username = username;
        Tags = tags ?? new List<object>();
    }
}
