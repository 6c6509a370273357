/// <summary>
/// The match the lobby found: the game server's address, the match flag, the game mode, the
/// match's mask and the garage layout to come back to.
/// </summary>
internal sealed class EnterGameInfo
{
    public readonly string serverAddress;
    public readonly bool matchFlag;
    public readonly GameModeType gameMode;
    public readonly uint matchMask;
    public readonly ScreenLayout layout;

    public EnterGameInfo(string serverAddress, bool matchFlag, GameModeType gameMode, uint matchMask, ScreenLayout layout)
    {
        this.serverAddress = serverAddress;
        this.matchFlag = matchFlag;
        this.gameMode = gameMode;
        this.matchMask = matchMask;
        this.layout = layout;
    }
}
