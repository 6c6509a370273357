internal abstract class UInt16Value : TypedValue
{
    public abstract ushort GetValue();
}
