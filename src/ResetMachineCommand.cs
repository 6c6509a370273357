/*
 * Handles a machine reset by calling five injected systems in a fixed order. The first four
 * receive OnMachineReset and the last receives OnPlatoonChanged, all with the machine given at
 * construction. Every property must be injected before Execute, because none is checked for null.
 */
using Svelto.Command;
using Svelto.IoC;
using UnityEngine;

sealed class ResetMachineCommand : ICommand
{
    MachineData machine;
    ICelletActivationService itemSystem;
    IInitializeCelletService partSystem;
    ITraversableGrid cubeSystem;
    ICleanupCelletService slotSystem;
    ChatControllerBase statsSystem;

    public ResetMachineCommand(MachineData getNewValue)
    {
        // The machine is kept until Execute, and the same instance goes to every system.
        machine = getNewValue;
    }

    [Inject]
    internal ICelletActivationService ItemSystem
    {
        private get { return itemSystem; }
        set { itemSystem = value; }
    }

    [Inject]
    internal IInitializeCelletService PartSystem
    {
        private get { return partSystem; }
        set { partSystem = value; }
    }

    [Inject]
    internal ITraversableGrid CubeSystem
    {
        private get { return cubeSystem; }
        set { cubeSystem = value; }
    }

    [Inject]
    internal ICleanupCelletService SlotSystem
    {
        private get { return slotSystem; }
        set { slotSystem = value; }
    }

    [Inject]
    internal ChatControllerBase StatsSystem
    {
        private get { return statsSystem; }
        set { statsSystem = value; }
    }

    public void Execute()
    {
        ItemSystem.OnMachineReset(machine);
        PartSystem.OnMachineReset(machine);
        CubeSystem.OnMachineReset(machine);
        SlotSystem.OnMachineReset(machine);
        // The last system is told about the machine through a differently named callback.
        StatsSystem.OnPlatoonChanged(machine);
    }
}
