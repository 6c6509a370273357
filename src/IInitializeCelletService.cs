/// <summary>
/// A system told when a robot is reset.
/// </summary>
internal interface IInitializeCelletService
{
    void OnMachineReset(MachineData machine);
}
