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
}
