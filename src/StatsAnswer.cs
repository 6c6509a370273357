internal sealed class StatsAnswer
{
}
