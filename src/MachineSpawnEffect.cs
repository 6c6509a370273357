using UnityEngine;

/// <summary>
/// The effect and sound a robot spawns with, as the level registers them.
/// </summary>
internal sealed class MachineSpawnEffect
{
    public GameObject effectPrefab { get; private set; }
    public string audioEvent { get; private set; }

    public void RegisterSpawnEffectData(GameObject prefab, string audio)
    {
        effectPrefab = prefab;
        audioEvent = audio;
        Utility.Console.Log("Spawn effect registered: " + (prefab != null ? prefab.name : "none") + ", sound " + audio);
    }
}
