using System.Collections.Generic;

/// <summary>
/// An effect on a player's robot: the player's actor id (ActorId), the heals it brings to the robot's
/// parts (Heals), and how long it shows, in seconds (Duration).
/// </summary>
internal sealed class ApplyEffectDependency
{
    public int ActorId;
    public List<HealEntry> Heals;
    public float Duration;
}
