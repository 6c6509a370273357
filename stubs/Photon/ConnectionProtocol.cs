// Stand-in for the Photon client library's ConnectionProtocol: the transport a peer connects with.
namespace ExitGames.Client.Photon
{
    public enum ConnectionProtocol
    {
        Udp,
        Tcp
    }
}
