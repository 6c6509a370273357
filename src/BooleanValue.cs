internal abstract class BooleanValue : TypedValue
{
    public abstract bool GetValue();
}
