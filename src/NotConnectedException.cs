using System;

/// <summary>
/// A message was sent with no connection to the server.
/// </summary>
internal sealed class NotConnectedException : Exception
{
    public NotConnectedException() : base("Not connected to the server")
    {
    }
}
