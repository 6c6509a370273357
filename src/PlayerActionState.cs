using System.Collections.Generic;

/// <summary>
/// Which players are in the middle of an action. Nothing in the robot's jobs starts one yet.
/// </summary>
internal sealed class PlayerActionState
{
    private readonly HashSet<int> _acting = new HashSet<int>();

    public bool IsActing(int playerId)
    {
        return _acting.Contains(playerId);
    }
}
