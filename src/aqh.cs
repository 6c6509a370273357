internal abstract class aqh : baw
{
    public abstract int rcw();
}
