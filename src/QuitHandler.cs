using System;
using ExitGames.Client.Photon;
using Svelto.IoC;

/// <summary>
/// Tells the game server, through the match's session, that the player quits the battle, then runs
/// what follows. A practice battle, which has no game server, binds AIQuitHandler instead.
/// </summary>
internal class QuitHandler
{
    private const byte LeaveOperation = 254;

    [Inject]
    internal ApiSession MatchSession { private get; set; }

    public virtual void Quit(bool leftEarly, Action onDone)
    {
        var request = new OperationRequest { OperationCode = LeaveOperation, Parameters = new System.Collections.Generic.Dictionary<byte, object> { { 1, leftEarly } } };
        MatchSession.SendOperation(request, null, error => Utility.Console.LogWarning("The quit was not sent: " + error.Message));
        onDone();
    }
}
