/// <summary>
/// The physics layers the game puts objects on.
/// </summary>
internal static class PhysicsLayers
{
    // Cube objects that are reused across a robot's cubes.
    public const int gug = 9;

    // The level's ground, and ground robots do not stand on.
    public const int Ground = 11;
    public const int GroundNoPlayer = 12;

    // Masks of the layers a leg, a ski's grounding and a ski's suspension find the ground on.
    public const int LegGroundMask = 1 << Ground | 1 << GroundNoPlayer;
    public const int kAlignment = 1 << Ground | 1 << GroundNoPlayer;
    public const int kGround = 1 << Ground | 1 << GroundNoPlayer;
}
