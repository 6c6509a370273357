using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The base of the leg controllers: the legs it moves, the handle on the robot's body, and the forces each leg's blended
/// tuning gives it from the input.
/// </summary>
internal abstract class ControllerBase
{
    protected List<Simulation.CubeLeg> legs = new List<Simulation.CubeLeg>();
    protected LegRigidbodyHandle rigidbodyHandle;
    private IMachineControl _machineControl;

    public abstract void UpdateLegPhysics(float deltaTime);

    public abstract void UpdateLegs(float deltaTime);

    public void AddLeg(Simulation.CubeLeg leg)
    {
        legs.Add(leg);
    }

    public void SetMachineControl(IMachineControl machineControl)
    {
        _machineControl = machineControl;
    }

    /// <summary>
    /// A grounded leg pushes up toward its ideal (or, with down held, crouching) height, at full force a half range below
    /// it, and damps its up and down speed.
    /// </summary>
    protected void UpdateLegHeight(Simulation.CubeLeg leg, float deltaTime)
    {
        if (!leg.grounded)
        {
            return;
        }
        LegMovementBlend blend = leg.GetMovement();
        Vector3 up = leg.transform.up;
        float target = _machineControl != null && _machineControl.moveDown ? blend.IdealCrouchingHeight() : blend.IdealHeight();
        float push = Mathf.Clamp((target - leg.distanceToGround) * 2f / blend.IdealHeightRange(), -1f, 1f) * blend.MaxUpwardsForce();
        float damping = Mathf.Clamp(blend.UpwardsDampingForce() * Vector3.Dot(leg.velocity, up), -blend.MaxDampingForce(), blend.MaxDampingForce());
        rigidbodyHandle.AddForceAtPosition(up * (push - damping), leg.transform.position);
    }

    /// <summary>
    /// A grounded leg drives along the robot's forward as the input says up to the top lateral speed, damps the robot's speed it is
    /// not told to keep, brakes above the top speed (fully at the top working speed) and turns the robot at up to 1 rad/s.
    /// </summary>
    protected void UpdateLegMovement(Simulation.CubeLeg leg, float deltaTime)
    {
        if (!leg.grounded || _machineControl == null)
        {
            return;
        }
        LegMovementBlend blend = leg.GetMovement();
        Transform body = rigidbodyHandle.body.transform;
        float forward = Mathf.Clamp(_machineControl.forwardAxis, -1f, 1f);
        Vector3 velocity = rigidbodyHandle.body.velocity;
        float speed = Vector3.Dot(velocity, body.forward);
        Vector3 force = -body.right * Mathf.Clamp(blend.LateralDampForce() * Vector3.Dot(velocity, body.right), -blend.MaxDampingForce(), blend.MaxDampingForce());
        if (Mathf.Abs(forward) > 0.1f)
        {
            force += body.forward * forward * blend.MaxLateralForce() * Mathf.Clamp(1f - speed * Mathf.Sign(forward) / blend.MaxLateralSpeed(), -1f, 1f);
        }
        else
        {
            force -= body.forward * Mathf.Clamp(blend.LateralDampForce() * speed, -blend.MaxDampingForce(), blend.MaxDampingForce());
        }
        Vector3 planar = Vector3.ProjectOnPlane(velocity, body.up);
        if (planar.magnitude > blend.MaxLateralSpeed())
        {
            float over = blend.MaxWorkingSpeed() > blend.MaxLateralSpeed() ? Mathf.Clamp01((planar.magnitude - blend.MaxLateralSpeed()) / (blend.MaxWorkingSpeed() - blend.MaxLateralSpeed())) : 1f;
            force -= planar.normalized * blend.MovingTooFastForce() * over;
        }
        rigidbodyHandle.AddForceAtPosition(force, leg.transform.position);
        float turnRate = Vector3.Dot(rigidbodyHandle.body.angularVelocity, body.up);
        rigidbodyHandle.AddTorque(body.up * blend.MaxTurningForce() * Mathf.Clamp(_machineControl.horizontalAxis - turnRate, -1f, 1f));
    }
}
