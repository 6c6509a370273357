using System.Collections.Generic;

/// <summary>
/// The chat channels open for delivery, by name: closing a name takes its channel off its
/// connection.
/// </summary>
internal static class OpenChannels
{
    private static readonly Dictionary<string, KeyValuePair<IRemoteConnection, string>> _open = new Dictionary<string, KeyValuePair<IRemoteConnection, string>>();

    public static void Open(string channelName, IRemoteConnection connection, string address)
    {
        _open[channelName] = new KeyValuePair<IRemoteConnection, string>(connection, address);
    }

    public static void Close(string channelName)
    {
        KeyValuePair<IRemoteConnection, string> channel;
        if (_open.TryGetValue(channelName, out channel))
        {
            _open.Remove(channelName);
            if (channel.Key != null)
            {
                channel.Key.UnregisterChannel(channel.Value);
            }
        }
    }
}
