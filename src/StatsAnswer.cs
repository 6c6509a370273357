internal sealed class StatsAnswer
{
    public int PlayedGames;
    public int TrackedGames;
}
