internal abstract class aml : TypedValue
{
    public abstract long GetValue();
}
