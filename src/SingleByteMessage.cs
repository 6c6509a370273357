/*
 * Carries one integer that travels as a single byte: Serialize writes its low eight bits, and
 * Deserialize reads one byte back. Values outside 0 to 255 therefore do not round-trip; for
 * example, 300 comes back as 44.
 */
using System.IO;

internal sealed class SingleByteMessage : SerializableBase
{
	private int _value;

	public SingleByteMessage(int value)
	{
		SetValue(value);
	}

	public SingleByteMessage(byte[] data)
		: base(data)
	{
	}

	public int GetValue()
	{
		return _value;
	}

	private void SetValue(int value)
	{
		_value = value;
	}

	public override byte[] Serialize()
	{
		using (MemoryStream stream = new MemoryStream())
		{
			using (BinaryWriter writer = new BinaryWriter(stream))
			{
				writer.Write((byte)GetValue());
				return stream.ToArray();
			}
		}
	}

	public override void Deserialize(byte[] data)
	{
		using (MemoryStream stream = new MemoryStream(data))
		{
			using (BinaryReader reader = new BinaryReader(stream))
			{
				SetValue(reader.ReadByte());
			}
		}
	}
}
