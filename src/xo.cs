internal abstract class xo : baw
{
    public abstract long kjf();
}
