using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A robot of the match: its model (zwu), its id (Id), its root object (zwz), what spawning it
/// made (zwx) and the record of its connection graph (zxc).
/// </summary>
internal sealed class bks
{
    public MachineModel zwu;
    public int Id;
    public GameObject zwz;
    public List<SpawnedMachine> zwx;
    public TargetRecord zxc;
}
