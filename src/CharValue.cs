internal abstract class CharValue : TypedValue
{
    public abstract char GetValue();
}
