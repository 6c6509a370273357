using System.Collections.Generic;

/// <summary>
/// Which players are in the middle of an action (pme). Nothing in the robot's jobs starts one yet.
/// </summary>
internal sealed class amc
{
    private readonly HashSet<int> _acting = new HashSet<int>();

    public bool pme(int playerId)
    {
        return _acting.Contains(playerId);
    }
}
