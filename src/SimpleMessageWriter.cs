using System.IO;

/// <summary>
/// Writes values little-endian into a growing byte buffer.
/// </summary>
public sealed class SimpleMessageWriter
{
    private readonly MemoryStream _stream = new MemoryStream();
    private readonly BinaryWriter _writer;

    public SimpleMessageWriter()
    {
        _writer = new BinaryWriter(_stream);
    }

    public void WriteUInt(uint value)
    {
        _writer.Write(value);
    }

    public byte[] ToArray()
    {
        _writer.Flush();
        return _stream.ToArray();
    }
}
