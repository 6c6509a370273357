using System.IO;

/// <summary>
/// A data bundle a match needs: the lobby names it and its version (a string and an int, as a
/// BinaryWriter writes them), and its data is downloaded by name and version.
/// </summary>
internal sealed class DataBundle
{
    private readonly string _name;

    public DataBundle(byte[] descriptor)
    {
        using (var reader = new BinaryReader(new MemoryStream(descriptor)))
        {
            _name = reader.ReadString();
            Version = reader.ReadInt32();
        }
    }

    public int Version { get; private set; }

    public byte[] Data { get; set; }

    public string GetName()
    {
        return _name;
    }
}
