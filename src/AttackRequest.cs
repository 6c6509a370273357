using System.Collections.Generic;

/// <summary>
/// A request to damage a player's robot: its index (vsh), the index of the attacker, and the
/// damage to each cell of the robot that is hit.
/// </summary>
internal sealed class AttackRequest
{
    public readonly int Shooter;
    public readonly Dictionary<Byte3, int> Hits;

    public AttackRequest(int target, int shooter, Dictionary<Byte3, int> hits)
    {
        vsh = target;
        Shooter = shooter;
        Hits = hits;
    }

    public int vsh { get; }
}
