internal abstract class aqh : TypedValue
{
    public abstract int GetValue();
}
