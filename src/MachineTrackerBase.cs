internal interface MachineTrackerBase
{
}
