using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A robot of the match: its model, its id, its root object, what spawning it made
/// and the record of its connection graph.
/// </summary>
internal sealed class MatchMachine
{
    public MachineModel Model;
    public int Id;
    public GameObject Root;
    public List<SpawnedMachine> Spawned;
    public TargetRecord GraphRecord;
}
