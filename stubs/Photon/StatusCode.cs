// Stand-in for the Photon client library's StatusCode: the changes of a peer's connection that its listener hears of.
namespace ExitGames.Client.Photon
{
    public enum StatusCode
    {
        Connect = 1024,
        Disconnect = 1025
    }
}
