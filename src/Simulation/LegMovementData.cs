namespace Simulation
{
    /// <summary>
    /// How a leg moves: one set for light legs and one for heavy ones. Forces are per unit of mass.
    /// </summary>
    internal sealed class LegMovementData
    {
        public float idealHeight;
        public float idealCrouchingHeight;
        public float idealHeightRange;
        public float jumpHeight;
        public float maxUpwardsForce;
        public float maxLateralForce;
        public float maxTurningForce;
        public float maxDampingForce;
        public float maxStoppedForce;
        public float movingTooFastForce;
        public float upwardsDampingForce;
        public float lateralDampForce;
        public float swaggerForce;
        public float maxLateralSpeed;
        public float maxWorkingSpeed;
    }
}
