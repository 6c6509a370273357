using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.IoC;

/// <summary>
/// The match's link to the game server: each event goes out through the match's session as
/// Photon's raise-event operation, with the event's code and its bytes.
/// </summary>
internal sealed class SimulationNetworkController : NetworkEventSink
{
    private const byte RaiseEventOperation = 253;
    private const byte CodeParameter = 244;
    private const byte DataParameter = 245;

    [Inject]
    internal ApiSession MatchSession { private get; set; }

    public override void SendEvent(NetworkEvents.NetworkEvent networkEvent, SerializableBase data)
    {
        var request = new OperationRequest
        {
            OperationCode = RaiseEventOperation,
            Parameters = new Dictionary<byte, object> { { CodeParameter, (byte)networkEvent }, { DataParameter, data.Serialize() } }
        };
        MatchSession.SendOperation(request, null, error => Utility.Console.LogError(networkEvent + " not sent: " + error.Message));
    }
}
