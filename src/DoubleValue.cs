internal abstract class DoubleValue : TypedValue
{
    public abstract double GetValue();
}
