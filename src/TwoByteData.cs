using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Two values stored as one byte each. -1 marks a value that was never set.
/// </summary>
sealed class TwoByteData : SerializableBase
{
    public int FirstByte = -1;
    public int SecondByte = -1;

    public TwoByteData(int first, int second)
    {
        FirstByte = first;
        SecondByte = second;
    }

    public TwoByteData(byte[] serializedData) : base(serializedData)
    {
    }

    override public byte[] Serialize() // Converts a specified data object and its data to an array of bytes.
    {
        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
            {
                // The casts keep only the low 8 bits. For example, 300 is written as 44, and -1 as
                // 255.
                binaryWriter.Write((byte)FirstByte);
                binaryWriter.Write((byte)SecondByte);
                // ToArray is taken while the writer is still open. BinaryWriter writes bytes
                // directly to the stream, so both bytes are already in it.
                return memoryStream.ToArray();
            }
        }
    }

    override public void Deserialize(byte[] serializedData) // Converts a specified data from array of bytes into the original data object and its data.
    {
        using (MemoryStream memoryStream = new MemoryStream(serializedData))
        {
            using (BinaryReader binaryReader = new BinaryReader(memoryStream))
            {
                // Reads back 0..255, so a -1 written earlier comes back as 255. Throws
                // EndOfStreamException on fewer than two bytes.
                FirstByte = binaryReader.ReadByte();
                SecondByte = binaryReader.ReadByte();
            }
        }
    }
}
