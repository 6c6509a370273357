internal abstract class ayi : TypedValue
{
    public abstract ulong GetValue();
}
