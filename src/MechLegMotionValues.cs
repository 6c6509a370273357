/*
 * Exposes a leg's movement tuning values, read through the leg state and movement data captured
 * when the object is built. Force getters scale their values by the leg state's MassShare.
 * GetJumpHeight is the only getter that also uses the adjustable scale. Heights, speeds and turn
 * values pass through as stored.
 */
using Simulation;

internal sealed class MechLegMotionValues {
   /// <summary>
   /// Both fields are taken once in the constructor; the getters read these stored references and
   /// never query the leg again.
   /// </summary>
   private LegState legState;
   private MechLegMovementData legMovement;
   private float scale;

   public MechLegMotionValues(CubeMechLeg leg) {
      this.legState = leg.GetLegState();
      this.legMovement = leg.legMovement;
      // The scale starts at 1, so GetJumpHeight returns the raw tuning value until SetScale is
      // called.
      this.SetScale(1f);
   }

   public float GetScale() {
      return this.scale;
   }

   /// <summary>
   /// The value is stored unchecked: 0 makes the jump height 0, and a negative value flips its
   /// sign.
   /// </summary>
   public void SetScale(float scale) {
      this.scale = scale;
   }

   /// <summary>
   /// The ideal, crouching and slide heights and the height range ignore both the scale and
   /// MassShare.
   /// </summary>
   public float GetIdealHeight() {
      return this.legMovement.idealHeight;
   }

   public float GetIdealCrouchingHeight() {
      return this.legMovement.idealCrouchingHeight;
   }

   public float GetIdealHeightRange() {
      return this.legMovement.idealHeightRange;
   }

   public float GetJumpHeight() {
      // Multiplies the tuning value by the scale: a jumpHeight of 3 with a scale of 2 gives 6.
      return this.legMovement.jumpHeight * this.GetScale();
   }

   public float GetIdealSlideHeight() {
      return this.legMovement.idealSlideHeight;
   }

   /// <summary>
   /// Every force getter multiplies the tuning value by the leg state's MassShare. For example, MassShare 0.5
   /// and maxUpwardsForce 200 give 100. Speeds, heights and turn values are returned unscaled.
   /// </summary>
   public float GetMaxUpwardsForce() {
      return this.legState.MassShare * this.legMovement.maxUpwardsForce;
   }

   public float GetMaxBobForce() {
      return this.legState.MassShare * this.legMovement.maxBobForce;
   }

   public float GetMaxLateralForce() {
      return this.legState.MassShare * this.legMovement.maxLateralForce;
   }

   public float GetMaxDampingForce() {
      return this.legState.MassShare * this.legMovement.maxDampingForce;
   }

   public float GetMaxStoppedForce() {
      return this.legState.MassShare * this.legMovement.maxStoppedForce;
   }

   public float GetMovingTooFastForce() {
      return this.legState.MassShare * this.legMovement.movingTooFastForce;
   }

   public float GetUpwardsDampingForce() {
      return this.legState.MassShare * this.legMovement.upwardsDampingForce;
   }

   public float GetLateralDampForce() {
      return this.legState.MassShare * this.legMovement.lateralDampForce;
   }

   public float GetSwaggerForce() {
      return this.legState.MassShare * this.legMovement.swaggerForce;
   }

   public float GetMaxLateralSpeed() {
      return this.legMovement.maxLateralSpeed;
   }

   public float GetMaxWorkingSpeed() {
      return this.legMovement.maxWorkingSpeed;
   }

   public float GetMaxTurnRate() {
      return this.legMovement.maxTurnRate;
   }

   public float GetTurnAcceleration() {
      return this.legMovement.turnAcceleration;
   }

   public float GetTurningDrift() {
      return this.legMovement.turningDrift;
   }

   public float GetMaxBobHeight() {
      return this.legMovement.maxBobHeight;
   }

   public float GetInAirTurnAmount() {
      return this.legMovement.inAirTurnAmount;
   }

   public float GetCrouchingSpeedScale() {
      return this.legMovement.crouchingSpeedScale;
   }
}
