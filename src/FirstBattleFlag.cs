using System.Collections.Generic;

/// <summary>
/// Data the client keeps from the server's answers between requests: pbq is the player's chat
/// ignore list, null until it is loaded.
/// </summary>
internal static class FirstBattleFlag
{
    public static List<string> pbq;
}
