using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// A mech leg's particle effects, one slot per Effect: the systems and the transform they play at.
    /// </summary>
    [System.Serializable]
    internal sealed class MechLegEffects
    {
        public ParticleSystem[][] particleSystems;
        public Transform[] effectsTransform;
        public bool skiddingEffectHidden = true;

        public enum Effect
        {
            JumpingEffect,
            LandingEffect,
            WalkingEffect,
            SkiddingEffect
        }
    }
}
