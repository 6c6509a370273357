using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// A mech leg's step: fna asks for a step on the group's turn; fnk is the step's target, fnj where it started from
    /// the hip, fno the way the foot faces after it; fnm and fnn are the time taken and the step's length in time; fnl
    /// the speed at the last footfall.
    /// </summary>
    internal sealed class LegStepState
    {
        public bool fna;
        public bool isLifting;
        public bool isPlanted;
        public bool isTouchingDown;
        public bool jumpEffectPending;
        public bool landingEffectPending;
        public bool isSkidding;
        public int stepIndex;
        public Vector3 fnj;
        public Vector3 fnk;
        public float fnl;
        public float fnm;
        public float fnn;
        public Vector3 fno;

        /// <summary>
        /// How far through the step the foot is, 0 to 1.
        /// </summary>
        public float fnp()
        {
            return fnn > 0f ? Mathf.Clamp01(fnm / fnn) : 1f;
        }
    }
}
