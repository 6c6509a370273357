/// <summary>
/// A system told when a robot is reset.
/// </summary>
internal interface ICelletActivationService
{
    void OnMachineReset(MachineData machine);
}
