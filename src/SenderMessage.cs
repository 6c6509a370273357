using System;

/// <summary>
/// A chat message a player wrote, with what is known of its author.
/// </summary>
internal class SenderMessage : ChatMessage2
{
    private readonly int _senderLevel;
    private readonly bool _isPlatoon;
    private readonly bool _isSystem;
    private readonly bool _isModerator;
    private readonly bool _isDeveloper;
    private readonly string _text;
    private readonly ExtraSettings _settings;
    private readonly int _settingsValue;
    private readonly bool _option;

    public SenderMessage(string sender, int senderLevel, bool isPlatoon, bool isSystem, bool isModerator, bool isDeveloper, string text, bool isHistory, ExtraSettings settings, int settingsValue, bool option) : base(!isHistory)
    {
        Author = new MessageAuthor(sender);
        _senderLevel = senderLevel;
        _isPlatoon = isPlatoon;
        _isSystem = isSystem;
        _isModerator = isModerator;
        _isDeveloper = isDeveloper;
        _text = text;
        _settings = settings;
        _settingsValue = settingsValue;
        _option = option;
    }

    public MessageAuthor Author { get; private set; }

    public MessageAuthor Sender
    {
        get { return Author; }
    }

    /// <summary>
    /// The author with their level, then the text.
    /// </summary>
    protected override string Text()
    {
        return Author.Name + " (" + _senderLevel + "): " + _text;
    }

    /// <summary>
    /// The author's name, and whether it is the signed-in player, names compared without case.
    /// </summary>
    internal sealed class MessageAuthor
    {
        public readonly string Name;
        public readonly bool IsLocalPlayer;

        public MessageAuthor(string name)
        {
            Name = name;
            IsLocalPlayer = string.Equals(name, ConnectionManager.GetInstance().GetUserName(), StringComparison.OrdinalIgnoreCase);
        }
    }
}
