/// <summary>
/// A private message shown in every chat view.
/// </summary>
internal sealed class BroadcastMessage : ChatMessage2
{
    private readonly string _sender;
    private readonly string _text;

    public BroadcastMessage(string sender, string text) : base(true)
    {
        _sender = sender;
        _text = text;
    }

    protected override string Text()
    {
        return "[from " + _sender + "] " + _text;
    }
}
