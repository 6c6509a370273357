/// <summary>
/// A robot's colours to save: its id and its colour map, a palette index a cube in layout order.
/// </summary>
internal sealed class MachineColorData
{
    public readonly uint getMachineProfileID;
    public readonly byte[] getColorData;

    public MachineColorData(uint machineId, byte[] colorData)
    {
        getMachineProfileID = machineId;
        getColorData = colorData;
    }
}
