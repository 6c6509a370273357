/*
 * Inspector data holders for a ram weapon. They group colliders and renderer objects into blades,
 * left arm and right arm, and hold effect settings: audio names, impact prefabs for two variants,
 * and camera shake duration and magnitude.
 */
using UnityEngine;

namespace Simulation
{
    [System.Serializable]
    public sealed class TeslaRamColliders
    {
        public Collider[] blades;
        public Collider[] leftArm;
        public Collider[] rightArm;
    }

    [System.Serializable]
    public sealed class TeslaRamEffects
    {
        /// <summary>
        /// Default audio names come from StringDecoder when the object is constructed.
        /// </summary>
        public string AudioOnEnabled = StringDecoder.GetString(28923261);

        public string AudioOnImpact = StringDecoder.GetString(28923296);

        public GameObject impactEffectPrefab;

        public GameObject impactEffectPrefabE;

        public GameObject environmentImpactPrefab;

        public GameObject protoniumImpact;

        public GameObject protoniumImpactE;

        public float CameraShakeDuration;

        public float CameraShakeMag;
    }

    [System.Serializable]
    public sealed class TeslaRamRenderers
    {
        public GameObject[] blades;

        public GameObject[] leftArm;

        public GameObject[] rightArm;
    }
}
