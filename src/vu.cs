internal abstract class vu : baw
{
    public abstract int jtp();
}
