/// <summary>
/// A grid cell by whole coordinates, which may lie outside the robot's grid.
/// </summary>
internal struct Int3
{
    public int x;
    public int y;
    public int z;

    public Int3(int x, int y, int z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static explicit operator Int3(Byte3 cell)
    {
        return new Int3(cell.x, cell.y, cell.z);
    }

    public static Int3 operator -(Int3 a, Int3 b)
    {
        return new Int3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public UnityEngine.Vector3 ToVector3()
    {
        return new UnityEngine.Vector3(x, y, z);
    }
}
