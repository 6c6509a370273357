using System.IO;

/// <summary>
/// Reads back, in order, the values a SimpleMessageWriter wrote. Reading past the end throws
/// EndOfStreamException.
/// </summary>
public sealed class SimpleMessageReader
{
    private readonly BinaryReader _reader;

    public SimpleMessageReader(byte[] data)
    {
        _reader = new BinaryReader(new MemoryStream(data));
    }

    public uint ReadUInt()
    {
        return _reader.ReadUInt32();
    }
}
