// Stand-in for the Photon client library's IPhotonPeerListener: what a peer hands its listener when it is serviced.
namespace ExitGames.Client.Photon
{
    public interface IPhotonPeerListener
    {
        void OnOperationResponse(OperationResponse operationResponse);

        void OnStatusChanged(StatusCode statusCode);

        void OnEvent(EventData eventData);
    }
}
