namespace ChatServiceLayer.Photon
{
    internal abstract class ApiSession
    {
    }
}
