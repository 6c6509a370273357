internal abstract class ko : baw
{
    public abstract bool ggz();
}
