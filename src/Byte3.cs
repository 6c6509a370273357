/// <summary>
/// A weapon's slot on the robot's grid.
/// </summary>
internal struct Byte3
{
    public byte x;
    public byte y;
    public byte z;

    /// <summary>
    /// The cell's key in a grid map: x in the low byte, then y, then z.
    /// </summary>
    public int GridKey()
    {
        return x | y << 8 | z << 16;
    }
}
