/// <summary>
/// The base of the service clients: holds the client's connection once it is made.
/// </summary>
internal abstract class ServiceClientBase
{
    protected ApiSession client;
}
