/// <summary>
/// A chat message.
/// </summary>
internal abstract class ChatMessage2
{
    private readonly bool _isLive;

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
    public bool __n9d998c9db881f90503032deb()
    {
        return _isLive;
    }
}
