using System.IO;

internal sealed class ValuePayload : SerializableBase
{
    public int Amount;
    public float Scale;

    public ValuePayload(int amount, float scale)
    {
        Amount = amount;
        Scale = scale;
    }

    public ValuePayload(byte[] bytes) : base(bytes)
    {
    }

    public override byte[] Serialize()
    {
        MemoryStream memoryStream = new MemoryStream();
        try
        {
            BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
            try
            {
                binaryWriter.Write(Amount);
                binaryWriter.Write(Scale);
                return memoryStream.ToArray();
            }
            finally
            {
                binaryWriter.Dispose();
            }
        }
        finally
        {
            memoryStream.Dispose();
        }
    }

    public override void Deserialize(byte[] bytes)
    {
        MemoryStream memoryStream = new MemoryStream(bytes);
        try
        {
            BinaryReader binaryReader = new BinaryReader(memoryStream);
            try
            {
                Amount = binaryReader.ReadInt32();
                Scale = binaryReader.ReadSingle();
            }
            finally
            {
                binaryReader.Dispose();
            }
        }
        finally
        {
            memoryStream.Dispose();
        }
    }
}
