/// <summary>
/// The chat channels a message can be posted in.
/// </summary>
internal enum ChatChannel
{
    Global,
    Team,
    Platoon,
    Friend,
    Match,
    Lobby,
    Local,
    Server,
    Clan
}
