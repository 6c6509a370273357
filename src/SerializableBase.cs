/// <summary>
/// Base of the binary messages: a message built from bytes reads itself through Deserialize. The
/// base message carries no fields, so it serializes to no bytes.
/// </summary>
internal class SerializableBase
{
    public SerializableBase()
    {
    }

    public SerializableBase(byte[] data)
    {
        Deserialize(data);
    }

    public virtual byte[] Serialize()
    {
        return new byte[0];
    }

    public virtual void Deserialize(byte[] data)
    {
    }
}
