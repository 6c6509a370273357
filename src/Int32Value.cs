internal abstract class Int32Value : TypedValue
{
    public abstract int GetValue();
}
