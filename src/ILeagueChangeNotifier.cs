/// <summary>
/// The player's league.
/// </summary>
internal interface ILeagueChangeNotifier
{
    bool HasPlayedAnyLeagueGame();

    uint GetCurrentLeague();

    uint GetCurrentStars();
}
