/// <summary>
/// Carries the game's broadcasts (the login funnel's stages) to the log channel.
/// </summary>
internal sealed class MessageBus
{
    private static readonly MessageBus _instance = new MessageBus();

    public static MessageBus GetInstance()
    {
        return _instance;
    }

    public static string GetFunnelChannel()
    {
        return "funnel";
    }

    public void Publish(string channel, string topic, object[] args)
    {
        Utility.Console.Log(channel + topic + ": " + args[args.Length - 1]);
    }
}
