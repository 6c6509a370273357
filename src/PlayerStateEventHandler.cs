using ExitGames.Client.Photon;
using Svelto.IoC;

/// <summary>
/// The game server's player state events: the local player's primary (parameter 1) and secondary
/// (parameter 2) state, applied through ApplyPlayerStateCommand. A local player the game server
/// says is dead has its robot destroyed, if the damage has not destroyed it already.
/// </summary>
internal sealed class PlayerStateEventHandler : MatchEventHandler
{
    public const byte Code = 42;
    private const string DeadState = "Dead";

    [Inject]
    internal IObjectBuilder CommandFactory { private get; set; }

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
        var state = new PlayerStateDependency((string)eventData.Parameters[1], (string)eventData.Parameters[2]);
        CommandFactory.Build<ApplyPlayerStateCommand>().Inject(state).Execute();
        if (state.GetPrimaryState() == DeadState && !Status.IsDestroyed(TargetType.Player, Status.GetLocalPlayerId()))
        {
            Status.SetDestroyed(TargetType.Player, Status.GetLocalPlayerId());
            Events.PlayerDestroyed();
        }
    }
}
