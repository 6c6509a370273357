internal abstract class bgz : baw
{
    public abstract ushort yvj();
}
