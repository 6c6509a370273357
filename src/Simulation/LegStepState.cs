using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// A mech leg's step: stepRequested asks for a step on the group's turn; stepTarget is the step's target, startOffset
    /// where it started from the hip, footFacing the way the foot faces after it; elapsedTime and stepDuration are the time
    /// taken and the step's length in time; footfallSpeed the speed at the last footfall.
    /// </summary>
    internal sealed class LegStepState
    {
        public bool stepRequested;
        public bool isLifting;
        public bool isPlanted;
        public bool isTouchingDown;
        public bool jumpEffectPending;
        public bool landingEffectPending;
        public bool isSkidding;
        public int stepIndex;
        public Vector3 startOffset;
        public Vector3 stepTarget;
        public float footfallSpeed;
        public float elapsedTime;
        public float stepDuration;
        public Vector3 footFacing;

        /// <summary>
        /// How far through the step the foot is, 0 to 1.
        /// </summary>
        public float GetProgress()
        {
            return stepDuration > 0f ? Mathf.Clamp01(elapsedTime / stepDuration) : 1f;
        }
    }
}
