/// <summary>
/// The names of the game's Fabric sound events.
/// </summary>
internal enum FabricAudioDefinitions
{
    TeleportItemSquare,
    TeleportBox,
    TeleportBoxBig,
    CubeShot,
    DestructionMassive
}
