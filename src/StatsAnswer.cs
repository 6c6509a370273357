internal sealed class StatsAnswer
{
    public int hyu;
    public int hyv;
}
