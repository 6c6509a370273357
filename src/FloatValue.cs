internal abstract class FloatValue : TypedValue
{
    public abstract float GetValue();
}
