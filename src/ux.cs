internal abstract class ux : TypedValue
{
    public abstract ulong GetValue();
}
