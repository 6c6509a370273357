using Svelto.ServiceLayer;

/// <summary>
/// Answers with a copy of the player's platoon as the social server last sent it, so the lobby
/// registers the platoon together.
/// </summary>
internal sealed class LoadMachineDataRequest : IAnswerOnComplete<MachineData>, IServiceRequest
{
    private IServiceAnswer<MachineData> _answer;

    public IServiceRequest SetAnswer(IServiceAnswer<MachineData> answer)
    {
        _answer = answer;
        return this;
    }

    public void Execute()
    {
        _answer.succeed((MachineData)FriendCache.platoon.Clone());
    }
}
