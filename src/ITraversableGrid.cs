/// <summary>
/// A system told when a robot is reset.
/// </summary>
internal interface ITraversableGrid
{
    void OnMachineReset(MachineData machine);
}
