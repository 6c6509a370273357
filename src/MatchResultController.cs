using ExitGames.Client.Photon;
using Svelto.IoC;

/// <summary>
/// The result of a Normal, Ranked or Classic match: when the game server reports the match over
/// (parameter 1: won), a win runs the victory and a loss quits the battle.
/// </summary>
internal sealed class MatchResultController
{
    public const byte MatchOverEvent = 40;

    [Inject]
    public IObjectBuilder CommandFactory { private get; set; }

    public MatchResultController()
    {
        Server.GameServer.Listen("battle", MatchOverEvent, OnMatchOver);
    }

    private void OnMatchOver(EventData eventData)
    {
        if ((bool)eventData.Parameters[1])
        {
            CommandFactory.Build<VictoryCommand>().Execute();
        }
        else
        {
            CommandFactory.Build<QuitBattleCommand>().Inject(new bkk { zuh = false }).Execute();
        }
    }
}
