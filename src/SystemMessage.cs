/// <summary>
/// A notice from the game shown in the chat.
/// </summary>
internal sealed class SystemMessage : ChatMessage2
{
    private readonly string _text;

    public SystemMessage(string text) : base(true)
    {
        _text = text;
    }

    protected override string Text()
    {
        return _text;
    }
}
