/// <summary>
/// Takes the player's driving input, frame by frame.
/// </summary>
internal interface MachineTrackerBase
{
    void HandleCharacterInput(InputCharacterData input);
}
