using UnityEngine;

/// <summary>
/// What reached a tracked robot: its id, its root object and the input it was given.
/// </summary>
internal sealed class MachineUpdateInfo
{
    public readonly int MachineId;
    public readonly GameObject Machine;
    public readonly InputCharacterData Input;

    public MachineUpdateInfo(int machineId, GameObject machine, InputCharacterData input)
    {
        MachineId = machineId;
        Machine = machine;
        Input = input;
    }
}
