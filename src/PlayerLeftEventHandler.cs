using ExitGames.Client.Photon;
using Svelto.IoC;

/// <summary>
/// The game server's event of a player leaving the match (parameter 1: its actor id): the player is
/// no longer connected, and the event bus tells it disconnected.
/// </summary>
internal sealed class PlayerLeftEventHandler : MatchEventHandler
{
    public const byte Code = 44;

    [Inject]
    internal BaseStatus Status { private get; set; }

    [Inject]
    internal EventBus Events { private get; set; }

    public override int GetCode()
    {
        return Code;
    }

    public override void OnGamePlayerEvent(EventData eventData)
    {
        int playerId = (int)eventData.Parameters[1];
        Utility.Console.Log("Player " + playerId + " left the match");
        Status.SetDisconnected(TargetType.Player, playerId);
        Events.PlayerDisconnected(playerId);
    }
}
