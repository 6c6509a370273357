/// <summary>
/// Plays the sound of a team base's destruction.
/// </summary>
internal sealed class TeamBaseDestructionAudioTrigger
{
}
