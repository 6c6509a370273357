/// <summary>
/// The sound events the game posts to Fabric.
/// </summary>
internal enum AudioFabricGameEvents
{
    UIMenuOpen,
    UIMenuClosed
}
