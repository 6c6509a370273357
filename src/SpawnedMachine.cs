using Svelto.DataStructures;
using UnityEngine;

/// <summary>
/// A robot as spawning built it: its root object, its cube grid, what building found out
/// about it, and its connected cubes.
/// </summary>
internal sealed class SpawnedMachine
{
    public readonly GameObject Root;
    public readonly PlayerMachineSet MachineSet;
    public readonly MachineInfo Info;
    public readonly FasterList<BuffEntity> Cubes;

    public SpawnedMachine(GameObject root, PlayerMachineSet machineSet, MachineInfo info, FasterList<BuffEntity> cubes)
    {
        Root = root;
        MachineSet = machineSet;
        Info = info;
        Cubes = cubes;
    }
}
