internal abstract class ta : TypedValue
{
    public abstract byte ivn();
}
