/// <summary>
/// The faces of a cube.
/// </summary>
internal enum CubeFace
{
    Up,
    Down,
    Left,
    Right,
    Front,
    Back,
    Other
}
