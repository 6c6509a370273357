using UnityEngine;

/// <summary>
/// A cell of the robot's grid, 0 to 255 on each axis. Sums wrap around, so adding a negative
/// offset (a cell made from a negative vector) moves back.
/// </summary>
internal struct Byte3 : System.IEquatable<Byte3>
{
    public byte x;
    public byte y;
    public byte z;

    public Byte3(byte x, byte y, byte z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public Byte3(Vector3 cell)
    {
        x = unchecked((byte)Mathf.RoundToInt(cell.x));
        y = unchecked((byte)Mathf.RoundToInt(cell.y));
        z = unchecked((byte)Mathf.RoundToInt(cell.z));
    }

    /// <summary>
    /// The cell's key in a grid map: x in the low byte, then y, then z.
    /// </summary>
    public int GridKey()
    {
        return x | y << 8 | z << 16;
    }

    /// <summary>
    /// The cell of a grid key.
    /// </summary>
    public static Byte3 KeyGrid(int key)
    {
        return new Byte3((byte)key, (byte)(key >> 8), (byte)(key >> 16));
    }

    public Vector3 ToVector3()
    {
        return new Vector3(x, y, z);
    }

    public static Byte3 operator +(Byte3 a, Byte3 b)
    {
        return new Byte3(unchecked((byte)(a.x + b.x)), unchecked((byte)(a.y + b.y)), unchecked((byte)(a.z + b.z)));
    }

    public static bool operator ==(Byte3 a, Byte3 b)
    {
        return a.x == b.x && a.y == b.y && a.z == b.z;
    }

    public static bool operator !=(Byte3 a, Byte3 b)
    {
        return !(a == b);
    }

    public bool Equals(Byte3 other)
    {
        return this == other;
    }

    public override bool Equals(object other)
    {
        return other is Byte3 cell && this == cell;
    }

    /// <summary>
    /// The grid key, so every cell has its own hash and none is negative.
    /// </summary>
    public override int GetHashCode()
    {
        return GridKey();
    }
}
