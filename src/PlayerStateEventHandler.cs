using ExitGames.Client.Photon;
using Svelto.IoC;

/// <summary>
/// The game server's player state events: the local player's primary (parameter 1) and secondary
/// (parameter 2) state, applied through ApplyPlayerStateCommand.
/// </summary>
internal sealed class PlayerStateEventHandler : PhotonEventHandler, IInjectionAware
{
    public const byte Code = 42;

    [Inject]
    internal IObjectBuilder CommandFactory { private get; set; }

    void IInjectionAware.OnDependenciesInjected()
    {
        Server.GameServer.Listen("battle", Code, OnGamePlayerEvent);
    }

    public int GetCode()
    {
        return Code;
    }

    public void OnGamePlayerEvent(EventData eventData)
    {
        CommandFactory.Build<ApplyPlayerStateCommand>().Inject(new PlayerStateDependency((string)eventData.Parameters[1], (string)eventData.Parameters[2])).Execute();
    }
}
