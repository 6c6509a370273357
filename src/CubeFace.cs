/// <summary>
/// The faces of a cube, by the slot each takes in a cube's run of per-face pixels.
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
