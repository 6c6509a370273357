/// <summary>
/// The chat of a Pit battle: every player fights alone, so the match's channel is the whole match.
/// </summary>
internal sealed class PitChatController : ChatController
{
    protected override bool IsSimulationTeam()
    {
        return false;
    }
}
