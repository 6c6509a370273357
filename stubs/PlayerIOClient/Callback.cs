// Stand-in for the PlayerIO client library's callback delegates.
namespace PlayerIOClient
{
    public delegate void Callback<T>(T value);

    public delegate void MessageReceivedEventHandler(object sender, Message e);

    public delegate void DisconnectEventHandler(object sender, string message);
}
