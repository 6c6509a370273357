/// <summary>
/// The sound events the game posts to Fabric.
/// </summary>
internal enum AudioFabricGameEvents
{
    UIMenuOpen,
    UIMenuClosed,
    UIButtonHover,
    UIButtonSelect,
    BUILD_KubeCopy,
    Gui_LevelUp_Close,
    Pit_End_Victory,
    TeamBaseUnderAttack
}
