using System.Collections.Generic;

/// <summary>
/// A request to damage a player's robot: its index (Target), the index of the attacker, and the
/// damage to each cell of the robot that is hit.
/// </summary>
internal sealed class AttackRequest
{
    public readonly int Shooter;
    public readonly Dictionary<Byte3, int> Hits;

    public AttackRequest(int target, int shooter, Dictionary<Byte3, int> hits)
    {
        Target = target;
        Shooter = shooter;
        Hits = hits;
    }

    public int Target { get; }
}
