using PlayerIOClient;
using Svelto.ServiceLayer;

/// <summary>
/// Loads how many games the player has played (PlayedGames) and for how many first games the match stats
/// are reported (TrackedGames). The reply reaches the answer once HandleAnswer has asked for it.
/// </summary>
internal sealed class PlayerStatsRequest : ServiceRequestBase, StatsRequest
{
    private bool _handleAnswer;

    public PlayerStatsRequest() : base(ErrorCode2.GENERIC_FAIL)
    {
    }

    public void HandleAnswer()
    {
        _handleAnswer = true;
    }

    public IServiceRequest SetAnswer(IServiceAnswer<StatsAnswer> answer)
    {
        this.answer = answer;
        return this;
    }

    protected override Message BuildRequestMessage()
    {
        return Message.Create("LoadPlayerStats");
    }

    protected override void HandleResponse(Message response)
    {
        if (!_handleAnswer)
        {
            return;
        }
        var stats = new StatsAnswer { PlayedGames = response.GetInt(0), TrackedGames = response.GetInt(1) };
        onSuccess = () => ((IServiceAnswer<StatsAnswer>)answer).succeed(stats);
    }
}
