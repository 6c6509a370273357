using System;
using System.IO;

internal sealed class BodySyncPacket {
    public float elapsed;

    public BodyState.BodyStateSnapshot bodyState;

    public UnityEngine.Vector3 position;
    public static int PacketTypeId() {
        return 46;
    }
    /// <summary>
    /// Layout: timing header (float and double), elapsed float, then four compressed triples of
    /// shorts: position, body position, rotation and velocity. Extents follow last. Deserialize
    /// must read the same order.
    /// </summary>
    public byte[] Serialize() {
        
        MemoryStream memoryStream = new MemoryStream();
        byte[] array;
        try
        {
            BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
            try
            {
                // Writing the header also resets the static timers, so each call measures time
                // since the previous packet.
                WriteTimingHeader(binaryWriter);
                binaryWriter.Write(this.elapsed);
                DataCompressor.V3Compressed v3Compressed = DataCompressor.CompressVector3(this.position, DataCompressor.CompressionType.MachinePosition);
                binaryWriter.Write(v3Compressed.x);
                binaryWriter.Write(v3Compressed.y);
                binaryWriter.Write(v3Compressed.z);
                DataCompressor.V3Compressed v3Compressed2 = DataCompressor.CompressVector3(this.bodyState.position, DataCompressor.CompressionType.MachinePosition);
                binaryWriter.Write(v3Compressed2.x);
                binaryWriter.Write(v3Compressed2.y);
                binaryWriter.Write(v3Compressed2.z);
                DataCompressor.Q3Compressed q3Compressed = DataCompressor.CompressQuaternion(this.bodyState.rotation, DataCompressor.CompressionType.MachineRotation);
                binaryWriter.Write(q3Compressed.x);
                binaryWriter.Write(q3Compressed.y);
                binaryWriter.Write(q3Compressed.z);
                DataCompressor.V3Compressed v3Compressed3 = DataCompressor.CompressVector3(this.bodyState.velocity, DataCompressor.CompressionType.MachinePosition);
                binaryWriter.Write(v3Compressed3.x);
                binaryWriter.Write(v3Compressed3.y);
                binaryWriter.Write(v3Compressed3.z);
                DataCompressor.V3Compressed v3Compressed4 = DataCompressor.CompressVector3(this.bodyState.maxExtents, DataCompressor.CompressionType.MachineMaxSizeWorldSpace);
                binaryWriter.Write(v3Compressed4.x);
                binaryWriter.Write(v3Compressed4.y);
                binaryWriter.Write(v3Compressed4.z);
                array = memoryStream.ToArray();
            }
            finally
            {
                if (binaryWriter != null)
                {
                    binaryWriter.Dispose();
                }
            }
        }
        finally
        {
            if (memoryStream != null)
            {
                memoryStream.Dispose();
            }
        }
        return array;
    }
    public BodySyncPacket(UnityEngine.Rigidbody rigidBody, UnityEngine.Vector3 position, UnityEngine.Vector3 steeringDeltas, float timeSinceGameStart)
    {
        this.elapsed = timeSinceGameStart;
        this.bodyState = new BodyState.BodyStateSnapshot(rigidBody);
        this.position = position;
    }
    public BodySyncPacket(byte[] bytes)
    {
        this.Deserialize(bytes);
    }
    public void Deserialize(byte[] bytes)
    {
        MemoryStream memoryStream = new MemoryStream(bytes);
        try
        {
            BinaryReader binaryReader = new BinaryReader(memoryStream);
            try
            {
                // The timing header is read and discarded, leaving only the payload fields.
                this.SkipTimingHeader(binaryReader);
                this.elapsed = binaryReader.ReadSingle();
                DataCompressor.V3Compressed v3Compressed = default(DataCompressor.V3Compressed);
                v3Compressed.x = binaryReader.ReadInt16();
                v3Compressed.y = binaryReader.ReadInt16();
                v3Compressed.z = binaryReader.ReadInt16();
                this.position = DataCompressor.DecompressVector3(v3Compressed, DataCompressor.CompressionType.MachinePosition);
                this.bodyState = new BodyState.BodyStateSnapshot();
                DataCompressor.V3Compressed v3Compressed2 = default(DataCompressor.V3Compressed);
                v3Compressed2.x = binaryReader.ReadInt16();
                v3Compressed2.y = binaryReader.ReadInt16();
                v3Compressed2.z = binaryReader.ReadInt16();
                this.bodyState.position = DataCompressor.DecompressVector3(v3Compressed2, DataCompressor.CompressionType.MachinePosition);
                DataCompressor.Q3Compressed q3Compressed = default(DataCompressor.Q3Compressed);
                q3Compressed.x = binaryReader.ReadInt16();
                q3Compressed.y = binaryReader.ReadInt16();
                q3Compressed.z = binaryReader.ReadInt16();
                this.bodyState.rotation = DataCompressor.DecompressQuaternion(q3Compressed, DataCompressor.CompressionType.MachineRotation);
                DataCompressor.V3Compressed v3Compressed3 = default(DataCompressor.V3Compressed);
                v3Compressed3.x = binaryReader.ReadInt16();
                v3Compressed3.y = binaryReader.ReadInt16();
                v3Compressed3.z = binaryReader.ReadInt16();
                this.bodyState.velocity = DataCompressor.DecompressVector3(v3Compressed3, DataCompressor.CompressionType.MachinePosition);
                DataCompressor.V3Compressed v3Compressed4 = default(DataCompressor.V3Compressed);
                v3Compressed4.x = binaryReader.ReadInt16();
                v3Compressed4.y = binaryReader.ReadInt16();
                v3Compressed4.z = binaryReader.ReadInt16();
                this.bodyState.maxExtents = DataCompressor.DecompressVector3(v3Compressed4, DataCompressor.CompressionType.MachineMaxSizeWorldSpace);
                // The extents point is derived rather than sent: extents rotated into world space
                // and offset by the body position.
                this.bodyState.maxExtentsPoint = this.bodyState.rotation * this.bodyState.maxExtents + this.bodyState.position;
            }
            finally
            {
                if (binaryReader != null)
                {
                    binaryReader.Dispose();
                }
            }
        }
        finally
        {
            if (memoryStream != null)
            {
                memoryStream.Dispose();
            }
        }
    }
    private void SkipTimingHeader(BinaryReader reader)
    {
        reader.ReadSingle();
        reader.ReadDouble();
    }
    /// <summary>
    /// The timers are shared by every packet, so the header deltas are per process rather than per
    /// body.
    /// </summary>
    private static float lastRealtime = UnityEngine.Time.realtimeSinceStartup;

    private static DateTime lastUtcTime = DateTime.UtcNow;
    internal static void ResetTimers()
    {
        BodySyncPacket.lastRealtime = UnityEngine.Time.realtimeSinceStartup;
        BodySyncPacket.lastUtcTime = System.DateTime.UtcNow;
    }
    private static void WriteTimingHeader(BinaryWriter writer)
    {
        float value = UnityEngine.Time.realtimeSinceStartup - BodySyncPacket.lastRealtime;
        double totalSeconds = (DateTime.UtcNow - BodySyncPacket.lastUtcTime).TotalSeconds;
        writer.Write(value);
        writer.Write(totalSeconds);
        BodySyncPacket.lastRealtime = UnityEngine.Time.realtimeSinceStartup;
        BodySyncPacket.lastUtcTime = System.DateTime.UtcNow;
    }
}
