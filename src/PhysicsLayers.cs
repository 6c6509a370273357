/// <summary>
/// The physics layers the game puts objects on.
/// </summary>
internal static class PhysicsLayers
{
    // Cube objects that are reused across a robot's cubes.
    public const int reusedCube = 9;

    // Cubes the build mode's crosshair picks, backpacks and mech parts.
    public const int interactable = 10;
    public const int backpack = 11;
    public const int mech = 12;

    // The palette meshes a robot's cubes are merged into.
    public const int paletteMesh = 13;

    // The level's ground, and ground robots do not stand on.
    public const int Ground = 14;
    public const int GroundNoPlayer = 15;

    // Masks of the layers a leg, a ski's grounding and a ski's suspension find the ground on.
    public const int LegGroundMask = 1 << Ground | 1 << GroundNoPlayer;
    public const int kAlignment = 1 << Ground | 1 << GroundNoPlayer;
    public const int kGround = 1 << Ground | 1 << GroundNoPlayer;
}
