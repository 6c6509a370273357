using System;
using System.IO;

internal sealed class ValuePayload : SerializableBase
{
    public int Amount;
    public float Scale;

    public ValuePayload(int a, float b)
    {
        Amount = a;
        Scale = b;
    }

    public ValuePayload(byte[] a) : base(a)
    {
    }

    public override byte[] Serialize()
    {
        MemoryStream a = new MemoryStream();
        try
        {
            BinaryWriter b = new BinaryWriter(a);
            try
            {
                b.Write(Amount);
                b.Write(Scale);
                return a.ToArray();
            }
            finally
            {
                ((IDisposable)b).Dispose();
            }
        }
        finally
        {
            ((IDisposable)a).Dispose();
        }
    }

    public override void Deserialize(byte[] a)
    {
        MemoryStream b = new MemoryStream(a);
        try
        {
            BinaryReader c = new BinaryReader(b);
            try
            {
                Amount = c.ReadInt32();
                Scale = c.ReadSingle();
            }
            finally
            {
                ((IDisposable)c).Dispose();
            }
        }
        finally
        {
            ((IDisposable)b).Dispose();
        }
    }
}
