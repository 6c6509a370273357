using ExitGames.Client.Photon;
using Svelto.IoC;

/// <summary>
/// The result of a Normal, Ranked or Classic match: when the game server reports the match over
/// through the match's session (parameter 1: won), a win runs the victory; a loss announces the lost
/// round's end and quits the battle. It stops listening when the battle ends.
/// </summary>
internal class MatchResultController : MatchEventHandler
{
    public const byte MatchOverEvent = 40;

    [Inject]
    public IObjectBuilder CommandFactory { private get; set; }

    [Inject]
    public IAttackStateEvents RoundEvents { private get; set; }

    public override int GetCode()
    {
        return MatchOverEvent;
    }

    public override void OnGamePlayerEvent(EventData eventData)
    {
        if ((bool)eventData.Parameters[1])
        {
            CommandFactory.Build<VictoryCommand>().Execute();
        }
        else
        {
            RoundEvents.RoundEnded(false);
            CommandFactory.Build<QuitBattleCommand>().Inject(new QuitBattleDependency { LeftEarly = false }).Execute();
        }
    }
}
