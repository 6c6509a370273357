namespace Simulation
{
    /// <summary>
    /// How a mech leg moves. Forces are per unit of the leg's share of the robot's mass; speeds in m/s, turn rates in
    /// rad/s.
    /// </summary>
    [System.Serializable]
    internal sealed class MechLegMovementData
    {
        public float idealHeight = 1.5f;
        public float idealCrouchingHeight = 1f;
        public float idealHeightRange = 0.5f;
        public float jumpHeight = 2f;
        public float idealSlideHeight = 1f;
        public float maxUpwardsForce = 30f;
        public float maxBobForce = 5f;
        public float maxLateralForce = 20f;
        public float maxDampingForce = 20f;
        public float maxStoppedForce = 10f;
        public float movingTooFastForce = 10f;
        public float upwardsDampingForce = 10f;
        public float lateralDampForce = 10f;
        public float swaggerForce = 1f;
        public float maxLateralSpeed = 4f;
        public float maxWorkingSpeed = 6f;
        public float maxTurnRate = 1.5f;
        public float turnAcceleration = 6f;
        public float turningDrift = 0.1f;
        public float maxBobHeight = 0.1f;
        public float inAirTurnAmount = 0.3f;
        public float crouchingSpeedScale = 0.5f;
    }
}
