internal abstract class alp : TypedValue
{
    public abstract int GetValue();
}
