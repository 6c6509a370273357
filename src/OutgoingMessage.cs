/// <summary>
/// A chat message the player sends.
/// </summary>
internal sealed class OutgoingMessage
{
    private readonly string _text;
    private readonly bool _isFlagged;

    public OutgoingMessage(string text, bool isFlagged)
    {
        _text = text;
        _isFlagged = isFlagged;
    }

    public string GetText()
    {
        return _text;
    }
}
