/// <summary>
/// A robot's colours to save: its id and its colour map, a palette index a cube in layout order.
/// </summary>
internal sealed class MachineColorData
{
    public readonly uint machineId;
    public readonly byte[] colorData;

    public MachineColorData(uint machineId, byte[] colorData)
    {
        this.machineId = machineId;
        this.colorData = colorData;
    }
}
