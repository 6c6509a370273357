using System;
using ExitGames.Client.Photon;

/// <summary>
/// Tells the game server that the player quits the battle, then runs what follows. A practice
/// battle, which has no game server, binds AIQuitHandler instead.
/// </summary>
internal class bhr
{
    private const byte LeaveOperation = 254;

    public virtual void zah(bool leftEarly, Action onDone)
    {
        var request = new OperationRequest { OperationCode = LeaveOperation, Parameters = new System.Collections.Generic.Dictionary<byte, object> { { 1, leftEarly } } };
        Server.GameServer.HandleOperation("battle", ConnectionManager.GetInstance().GetUserId(), request);
        onDone();
    }
}
