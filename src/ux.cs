internal abstract class ux : baw
{
    public abstract ulong jpm();
}
