internal abstract class ByteValue : TypedValue
{
    public abstract byte GetValue();
}
