internal abstract class Int64Value : TypedValue
{
    public abstract long GetValue();
}
