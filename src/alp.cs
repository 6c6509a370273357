internal abstract class alp : baw
{
    public abstract int peo();
}
