/// <summary>
/// The axes of the build-mode editing input.
/// </summary>
internal enum EditingInputAxis
{
    CUBE_MANIPULATOR,
    PAINT_APPLICATOR,
    MIRROR_MODE,
    MOVE_MIRROR_LINE,
    FIRE,
    QUIT
}
