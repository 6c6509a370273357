internal sealed class MatchItem
{
}
