/// <summary>
/// How the top bar shows over a screen.
/// </summary>
internal enum TopBarStyle
{
    Default,
    FullScreenInterface,
    OffScreen
}
