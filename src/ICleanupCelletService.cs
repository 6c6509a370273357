/// <summary>
/// A system told when a robot is reset.
/// </summary>
internal interface ICleanupCelletService
{
    void OnMachineReset(MachineData machine);
}
