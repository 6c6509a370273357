using UnityEngine;

/// <summary>
/// Packs vectors and rotations into three shorts each: every component is scaled from its type's
/// range, -range..range, onto -32767..32767 and clamped.
/// </summary>
internal static class DataCompressor
{
    internal enum CompressionType
    {
        MachinePosition,
        MachineRotation,
        MachineMaxSizeWorldSpace
    }

    internal struct V3Compressed
    {
        public short x;
        public short y;
        public short z;
    }

    internal struct Q3Compressed
    {
        public short x;
        public short y;
        public short z;
    }

    public static V3Compressed CompressVector3(Vector3 value, CompressionType type)
    {
        float range = Range(type);
        return new V3Compressed { x = Pack(value.x, range), y = Pack(value.y, range), z = Pack(value.z, range) };
    }

    public static Vector3 DecompressVector3(V3Compressed value, CompressionType type)
    {
        float range = Range(type);
        return new Vector3(Unpack(value.x, range), Unpack(value.y, range), Unpack(value.z, range));
    }

    /// <summary>
    /// A rotation and its negation are the same, so the one with w at or above zero is kept and w
    /// is left out.
    /// </summary>
    public static Q3Compressed CompressQuaternion(Quaternion value, CompressionType type)
    {
        float range = Range(type);
        float sign = value.w < 0f ? -1f : 1f;
        return new Q3Compressed { x = Pack(value.x * sign, range), y = Pack(value.y * sign, range), z = Pack(value.z * sign, range) };
    }

    public static Quaternion DecompressQuaternion(Q3Compressed value, CompressionType type)
    {
        float range = Range(type);
        float x = Unpack(value.x, range);
        float y = Unpack(value.y, range);
        float z = Unpack(value.z, range);
        return new Quaternion(x, y, z, Mathf.Sqrt(Mathf.Max(0f, 1f - x * x - y * y - z * z)));
    }

    private static float Range(CompressionType type)
    {
        switch (type)
        {
            case CompressionType.MachineRotation:
                return 1f;
            case CompressionType.MachineMaxSizeWorldSpace:
                return 64f;
            default:
                return 2048f;
        }
    }

    private static short Pack(float value, float range)
    {
        return (short)Mathf.RoundToInt(Mathf.Clamp(value / range, -1f, 1f) * short.MaxValue);
    }

    private static float Unpack(short value, float range)
    {
        return value / (float)short.MaxValue * range;
    }
}
