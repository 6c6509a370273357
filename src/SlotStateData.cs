/*
 * Packs a slot index and a 32-bit state value into a five-byte payload and reads them back through
 * the SerializableBase overrides. The index goes first as one byte, then the value as four bytes
 * in BinaryWriter's little-endian order.
 */
using System;
using System.IO;
#pragma warning disable 0414
#pragma warning disable 1591
internal sealed class SlotStateData : SerializableBase
{
    private int slotIndex;

    private uint stateValue;

    public SlotStateData(int slotIndex, uint stateValue)
    {
        SetSlotIndex(slotIndex);
        SetStateValue(stateValue);
    }

    public SlotStateData(Byte[] packet) : base(packet)
    {
    }

    public int GetSlotIndex()
    {
        return slotIndex;
    }

    private void SetSlotIndex(int slotIndex)
    {
        this.slotIndex = slotIndex;
    }

    public uint GetStateValue()
    {
        return stateValue;
    }

    private void SetStateValue(uint value)
    {
        stateValue = value;
    }

    public override byte[] Serialize()
    {
        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
            {
                // The index must be within 0..255 or Convert.ToByte throws OverflowException; for
                // example, index 2 and state 1 give {2, 1, 0, 0, 0}.
                binaryWriter.Write(Convert.ToByte(GetSlotIndex()));
                binaryWriter.Write(GetStateValue());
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
                // Reads in the written order and needs at least five bytes; a shorter packet makes
                // the reader throw EndOfStreamException.
                SetSlotIndex(Convert.ToInt32(binaryReader.ReadByte()));
                SetStateValue(binaryReader.ReadUInt32());
            }
        }
    }
}
