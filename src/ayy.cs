using System.Collections.Generic;

/// <summary>
/// An effect on a player's robot: the player's actor id (vyw), the heals it brings to the robot's
/// parts (vyx), and how long it shows, in seconds (vyy).
/// </summary>
internal sealed class ayy
{
    public int vyw;
    public List<HealEntry> vyx;
    public float vyy;
}
