/// <summary>
/// Interpolates leg tuning between light and heavy presets according to the current mass. The force
/// outputs are then scaled by mass.
/// </summary>
internal sealed class LegMovementBlend {
    private MassInfo massInfo;

    private Simulation.LegMovementData lightMovement;

    private Simulation.LegMovementData heavyMovement;

    private float lightLegMass;

    private float heavyLegMass;

    private float powerMultiplier;

    public LegMovementBlend(Simulation.CubeLeg cubeLeg) {
        this.massInfo = cubeLeg.GetMassInfo();
        this.lightMovement = cubeLeg.lightLegMovement;
        this.heavyMovement = cubeLeg.heavyLegMovement;
        this.lightLegMass = cubeLeg.lightLegMass;
        this.heavyLegMass = cubeLeg.heavyLegMass;
        this.SetBlendFactor(1f);
    }

    private float Blend(float lightValue, float heavyValue) {
        // InverseLerp clamps to 0..1. With light 100 and heavy 300 and a mass of 200, t is 0.5 and
        // the result is the midpoint. Masses outside the range use the nearest preset, and equal
        // light and heavy masses give 0, which is the light value.
        float num = UnityEngine.Mathf.InverseLerp(this.lightLegMass, this.heavyLegMass, this.massInfo.mass);
        return (1f - num) * lightValue + num * heavyValue;
    }

    public void SetLightLegMass(float lightLegMass) {
        this.lightLegMass = lightLegMass;
    }

    public float GetBlendFactor() {
        return powerMultiplier;
    }

    public void SetBlendFactor(float powerMultiplier) {
        this.powerMultiplier = powerMultiplier;
    }

    public float IdealHeight() {
        return this.Blend(this.lightMovement.idealHeight, this.heavyMovement.idealHeight);
    }

    public float IdealCrouchingHeight() {
        return this.Blend(this.lightMovement.idealCrouchingHeight, this.heavyMovement.idealCrouchingHeight);
    }

    public float IdealHeightRange() {
        return this.Blend(this.lightMovement.idealHeightRange, this.heavyMovement.idealHeightRange);
    }

    public float JumpHeight() {
        // Jump height is the only output scaled by the blend factor. The constructor sets that
        // factor to 1.
        return this.Blend(this.lightMovement.jumpHeight, this.heavyMovement.jumpHeight) * this.GetBlendFactor();
    }

    public float MaxUpwardsForce() {
        // A per-unit-mass value is multiplied by mass. For example, a mass of 200 with a blended
        // value of 5 gives 1000.
        return this.massInfo.mass * this.Blend(this.lightMovement.maxUpwardsForce, this.heavyMovement.maxUpwardsForce);
    }

    public float MaxLateralForce() {
        return this.massInfo.mass * this.Blend(this.lightMovement.maxLateralForce, this.heavyMovement.maxLateralForce);
    }

    public float MaxTurningForce() {
        return this.massInfo.mass * this.Blend(this.lightMovement.maxTurningForce, this.heavyMovement.maxTurningForce);
    }

    public float MaxDampingForce() {
        return this.massInfo.mass * this.Blend(this.lightMovement.maxDampingForce, this.heavyMovement.maxDampingForce);
    }

    public float MaxStoppedForce() {
        return this.massInfo.mass * this.Blend(this.lightMovement.maxStoppedForce, this.heavyMovement.maxStoppedForce);
    }

    public float MovingTooFastForce() {
        return this.massInfo.mass * this.Blend(this.lightMovement.movingTooFastForce, this.heavyMovement.movingTooFastForce);
    }

    public float UpwardsDampingForce() {
        return this.massInfo.mass * this.Blend(this.lightMovement.upwardsDampingForce, this.heavyMovement.upwardsDampingForce);
    }

    public float LateralDampForce() {
        return this.massInfo.mass * this.Blend(this.lightMovement.lateralDampForce, this.heavyMovement.lateralDampForce);
    }

    public float SwaggerForce() {
        return this.massInfo.mass * this.Blend(this.lightMovement.swaggerForce, this.heavyMovement.swaggerForce);
    }

    public float MaxLateralSpeed() {
        return this.Blend(this.lightMovement.maxLateralSpeed, this.heavyMovement.maxLateralSpeed);
    }

    public float MaxWorkingSpeed() {
        return this.Blend(this.lightMovement.maxWorkingSpeed, this.heavyMovement.maxWorkingSpeed);
    }
}
