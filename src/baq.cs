internal abstract class baq : baw
{
    public abstract short wki();
}
