/// <summary>
/// The screen the garage comes back to: the garage itself or build mode.
/// </summary>
internal enum ScreenLayout
{
    Garage,
    BuildMode
}
