/// <summary>
/// A private message the player sends to another.
/// </summary>
internal sealed class WhisperMessage : ChatMessage2
{
    private readonly string _target;
    private readonly string _text;

    public WhisperMessage(string target, string text) : base(true)
    {
        _target = target;
        _text = text;
    }

    public string GetTarget()
    {
        return _target;
    }

    public string GetText()
    {
        return _text;
    }

    protected override string Text()
    {
        return "[to " + _target + "] " + _text;
    }
}
