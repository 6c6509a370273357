using System;

/// <summary>
/// A chat message, with the game time it was made at (sentTime, for fading) and the clock time it
/// shows.
/// </summary>
internal abstract class ChatMessage2
{
    private readonly bool _isLive;
    private readonly string _clock = DateTime.Now.ToString("HH:mm");

    public readonly float sentTime = UnityEngine.Time.time;

    protected ChatMessage2(bool isLive)
    {
        _isLive = isLive;
    }

    /// <summary>
    /// The name the signed-in player's messages go out under.
    /// </summary>
    public static string CreateLocalSender()
    {
        return ConnectionManager.GetInstance().GetUserName();
    }

    /// <summary>
    /// Whether the message arrived live rather than as replayed history.
    /// </summary>
    public bool IsLive()
    {
        return _isLive;
    }

    /// <summary>
    /// The line the chat shows, after its clock time when asked.
    /// </summary>
    public string toString(bool showTimeStamp)
    {
        return (showTimeStamp ? "[" + _clock + "] " : "") + Text();
    }

    protected abstract string Text();
}
