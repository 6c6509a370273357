internal abstract class ayi : baw
{
    public abstract ulong vwp();
}
