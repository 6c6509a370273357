/// <summary>
/// The physics layers the game puts objects on.
/// </summary>
internal static class PhysicsLayers
{
    // Cube objects that are reused across a robot's cubes.
    public const int gug = 9;

    // Cubes the build mode's crosshair picks, backpacks and mech parts.
    public const int interactable = 10;
    public const int backpack = 11;
    public const int mech = 12;

    // The palette meshes a robot's cubes are merged into.
    public const int gtr = 13;
}
