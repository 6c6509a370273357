using System;

/// <summary>
/// The lobby's connection events.
/// </summary>
internal abstract class LobbyEventSource
{
    public abstract void AddConnectionListener(Action<IRemoteConnection> listener);
}
