using System;
using System.IO;

internal sealed class StatUpdateMessage : SerializableBase {
    private int playerId;

    private InGameStatId statId;

    private uint statValue;

    private uint timestamp;

    /// <summary>
    /// The arguments are the playerId, statId, value and timestamp, in that order.
    /// </summary>
    public StatUpdateMessage(int playerId, InGameStatId statId, uint value, uint timestamp) {
        this.Initialize(playerId, statId, value, timestamp);
    }
    /// <summary>
    /// The base constructor is handed the bytes, so the fields are expected to be filled by a
    /// Deserialize call made from there.
    /// </summary>
    public StatUpdateMessage(byte[] bytes) : base(bytes) {
    }
    public int GetPlayerId() {
        return this.playerId;
    }
    private void SetPlayerId(int value) {
        this.playerId = value;
    }
    public InGameStatId GetStatId() {
        return this.statId;
    }
    private void SetStatId(InGameStatId value) {
        this.statId = value;
    }
    public uint GetValue() {
        return this.statValue;
    }
    private void SetValue(uint value) {
        this.statValue = value;
    }
    public uint GetTimestamp() {
        return this.timestamp;
    }
    private void SetTimestamp(uint value) {
        this.timestamp = value;
    }
    /// <summary>
    /// Sets the playerId, statId, value and timestamp, in that order.
    /// </summary>
    public void Initialize(int playerId, InGameStatId statId, uint value, uint timestamp) {
        this.SetPlayerId(playerId);
        this.SetStatId(statId);
        this.SetValue(value);
        this.SetTimestamp(timestamp);
    }
    public override byte[] Serialize() {
        MemoryStream memoryStream = new MemoryStream();
        byte[] result;
        try {
            BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
            try {
                // Wire layout is playerId as one byte, statId as one byte, then value and
                // timestamp as 4-byte uints, 10 bytes in all. Convert.ToByte throws
                // OverflowException for a playerId outside 0..255, so ids must fit a byte.
                binaryWriter.Write(Convert.ToByte(this.GetPlayerId()));
                // Goes through uint so Convert.ToByte range-checks the enum value. A stat id above
                // 255 throws here rather than being truncated.
                binaryWriter.Write(Convert.ToByte((uint) this.GetStatId()));
                binaryWriter.Write(this.GetValue());
                binaryWriter.Write(this.GetTimestamp());
                // ToArray copies only the written length, 10 bytes, before the writer and stream
                // are disposed.
                result = memoryStream.ToArray();
            } finally {
                if (binaryWriter != null) {
                    binaryWriter.Dispose();
                }
            }
        } finally {
            if (memoryStream != null) {
                memoryStream.Dispose();
            }
        }
        return result;
    }
    public override void Deserialize(byte[] bytes) {
        MemoryStream memoryStream = new MemoryStream(bytes);
        try {
            BinaryReader binaryReader = new BinaryReader(memoryStream);
            try {
                // Inverse of Serialize: reads two single bytes, then two little-endian uint32s, 10
                // bytes in total. A shorter array makes ReadByte or ReadUInt32 throw
                // EndOfStreamException, and any bytes past the tenth are ignored.
                this.SetPlayerId(Convert.ToInt32(binaryReader.ReadByte()));
                this.SetStatId((InGameStatId) Convert.ToUInt32(binaryReader.ReadByte()));
                this.SetValue(binaryReader.ReadUInt32());
                this.SetTimestamp(binaryReader.ReadUInt32());
            } finally {
                if (binaryReader != null) {
                    binaryReader.Dispose();
                }
            }
        } finally {
            if (memoryStream != null) {
                memoryStream.Dispose();
            }
        }
    }
}
