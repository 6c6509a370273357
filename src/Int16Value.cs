internal abstract class Int16Value : TypedValue
{
    public abstract short GetValue();
}
