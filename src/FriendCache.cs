using System.Collections.Generic;

/// <summary>
/// The player's friends and platoon as the social server last sent them.
/// </summary>
internal static class FriendCache
{
    public static List<FriendEntry> friends = new List<FriendEntry>();

    public static MachineData platoon = new MachineData();
}
