/// <summary>
/// A loaded robot as a request answers it: its id, model, tier, cube count, armour tier, weapon
/// category and class.
/// </summary>
internal sealed class machineData
{
    public uint machprofID;
    public MachineModel mmod;
    public uint robottier;
    public uint pointsDedicatedToRobot;
    public uint robotarmourtier;
    public WeaponCategory currentWepCat;
    public RobotClass roboclass;
}
