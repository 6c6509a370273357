#pragma warning disable 0414
#pragma warning disable 1591
/// <summary>
/// Two byte arrays carried together; both are null until assigned.
/// </summary>
internal sealed class ByteBlobPair
{
    public byte[] modelData;

    public byte[] colourData;
}
