/// <summary>
/// The physics layers the game puts objects on.
/// </summary>
internal static class PhysicsLayers
{
    // Cube objects that are reused across a robot's cubes.
    public const int gug = 9;
}
