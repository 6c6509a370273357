/*
 * Holds a spawn effect prefab and an audio event name, and at Start hands both to the injected
 * MachineSpawnEffect service. Injection must therefore happen before Start runs.
 */
using Svelto.IoC;
using UnityEngine;

namespace Simulation
{
    public class SpawnEffectData : MonoBehaviour
    {
        public GameObject spawnEffectPrefab;
        public string spawnAudioEffect;

        [Inject]
        internal MachineSpawnEffect SpawnEffectService
        {
            private get { return _machineSpawnEffect; }
            set
            {
                _machineSpawnEffect = value;
            }
        }

        void Start()
        {
            SpawnEffectService.RegisterSpawnEffectData(spawnEffectPrefab, spawnAudioEffect);
        }

        MachineSpawnEffect _machineSpawnEffect;
    }
}
