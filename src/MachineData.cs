internal sealed class MachineData
{
}
