/*
 * Packs two integers into a two-byte payload and reads them back through the SerializableBase
 * overrides. Each value travels as a single byte, secondary value first.
 */
using System;
using System.IO;
#pragma warning disable 0414
#pragma warning disable 1591
internal sealed class IntPairData : SerializableBase
{
    private int primaryValue;

    private int secondaryValue;

    /// <summary>
    /// Arguments come secondary first, the same order Serialize writes them in.
    /// </summary>
    public IntPairData(int secondary, int primary)
    {
        SetPrimaryValue(primary);
        SetSecondaryValue(secondary);
    }

    public IntPairData(Byte[] packet) : base(packet)
    {
    }

    public int GetPrimaryValue()
    {
        return primaryValue;
    }

    private void SetPrimaryValue(int value)
    {
        primaryValue = value;
    }

    public int GetSecondaryValue()
    {
        return secondaryValue;
    }

    private void SetSecondaryValue(int value)
    {
        secondaryValue = value;
    }

    public override byte[] Serialize()
    {
        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
            {
                // Each value must be within 0..255 or Convert.ToByte throws OverflowException; for
                // example, secondary 3 and primary 200 give the bytes {3, 200}.
                binaryWriter.Write(Convert.ToByte(GetSecondaryValue()));
                binaryWriter.Write(Convert.ToByte(GetPrimaryValue()));
                return memoryStream.ToArray();
            }
        }
    }

    public override void Deserialize(byte[] packet)
    {
        using (MemoryStream memoryStream = new MemoryStream(packet))
        {
            using (BinaryReader binaryReader = new BinaryReader(memoryStream))
            {
                // Reads in the same order Serialize wrote; a packet shorter than two bytes makes
                // ReadByte throw EndOfStreamException.
                SetSecondaryValue(Convert.ToInt32(binaryReader.ReadByte()));
                SetPrimaryValue(Convert.ToInt32(binaryReader.ReadByte()));
            }
        }
    }
}
