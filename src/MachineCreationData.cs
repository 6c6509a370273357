/// <summary>
/// Which robot to load: its id, and whether it is an opponent's.
/// </summary>
internal sealed class MachineCreationData
{
    public uint machineId;
    public bool isEnemy;

    public MachineCreationData(uint machineId, bool isEnemy)
    {
        this.machineId = machineId;
        this.isEnemy = isEnemy;
    }
}
