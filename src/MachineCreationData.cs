/// <summary>
/// Which robot to load: its id, and whether it is an opponent's.
/// </summary>
internal sealed class MachineCreationData
{
    public uint ID_machine;
    public bool isEnemy;

    public MachineCreationData(uint machineId, bool isEnemy)
    {
        ID_machine = machineId;
        this.isEnemy = isEnemy;
    }
}
