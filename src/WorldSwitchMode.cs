/// <summary>
/// The worlds the game switches between.
/// </summary>
internal enum WorldSwitchMode
{
}
