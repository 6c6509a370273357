using UnityEngine;

/// <summary>
/// What building a robot found out about it: whether it has a mega module, and its size and
/// centre in the robot's space.
/// </summary>
internal sealed class MachineInfo
{
    public bool hasMegaModule;
    public Vector3 MachineSize;
    public Vector3 MachineCenter;
}
