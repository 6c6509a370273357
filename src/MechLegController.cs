/*
 * Drives a legged machine's rigidbody from its list of legs, with each leg adding height, drive,
 * damping, turning and alignment forces scaled by its share of the body's mass. StepLegs reads the
 * machine control input while controls are enabled and then calls TickLegs. UpdateLegs refreshes
 * the mass shares, handles jump requests, steadies the body in the air, runs each leg's update and
 * then swaps the leg colliders. The quantised input vector, the jump timing and flags, and
 * _legShare (one over the leg count) are shared across these steps. AlignmentRectifierStarted and
 * AlignmentRectifierEnded mark a span where controls are off and every leg is treated as airborne.
 */
using Simulation;
using Svelto.ES.Legacy;
using UnityEngine;

internal sealed class MechLegController : CubeLegController, IPhysicsTickable, IComponent
{
    /// <summary>
    /// Body is the first Rigidbody found under root. _transform caches that body's transform, and
    /// all of the orientation maths below reads it.
    /// </summary>
    public MechLegController(GameObject root, TargetEntryCache targetCache, IMachineControl machineControl, int id) : base(root.GetComponentInChildren<Rigidbody>(), targetCache)
    {
        _transform = Body.transform;
        _machineControl = machineControl;
        SetPlayerId(id);
    }

    public override void AddLeg(CubeMechLeg leg)
    {
        base.AddLeg(leg);
        // Mass shares are worked out again after the list changes, so _legShare and every
        // MassShare match the new count. Collider slot 2 starts disabled, the same layout
        // AlignmentRectifierEnded restores.
        DistributeMass();
        SetColliderEnabled(leg, 2, false);
    }

    public override void RemoveLeg(CubeMechLeg leg)
    {
        base.RemoveLeg(leg);
        // With no legs left the float divisions in DistributeMass give infinite values. StepLegs
        // and UpdateLegs return early on an empty list, and the next AddLeg works the shares out
        // again.
        DistributeMass();
    }

    public override void StepLegs(float deltaTime)
    {
        if (Legs.Count <= 0) {
            return;
        }
        // While controls are disabled _input is not read again, so it stays at the zero that
        // AlignmentRectifierStarted set.
        if (_controlsEnabled) {
            ReadInput();
        }
        TickLegs(deltaTime);
    }

    public override void UpdateLegs(float deltaTime)
    {
        if (Legs.Count <= 0) {
            return;
        }
        // The first call that finds legs only sets the flag, so forces start on the following
        // call. The flag is never cleared.
        if (_initialised == false) {
            _initialised = true;
            return;
        }
        _inverseDeltaTime = 1f / deltaTime;
        // CheckMass runs first so _legShare is current before any force uses it. UpdateJump runs
        // before the per-leg loop, so a launch that sets isJumping sends each leg into the
        // airborne branch in the same update.
        CheckMass();
        UpdateJump(deltaTime);
        if (_controlsEnabled) {
            StabiliseInAir(deltaTime);
        }
        for (int i = 0; i < Legs.Count; i++) {
            UpdateLeg(Legs[i], deltaTime);
        }
        UpdateColliders();
    }

    /// <summary>
    /// Slot 1 is active while a leg is switched on and has not landed, and slot 0 is active
    /// otherwise. Slot 2 is left as AddLeg or the rectifier calls set it.
    /// </summary>
    private void UpdateColliders()
    {
        for (int i = 0; i < Legs.Count; i++) {
            CubeMechLeg leg = Legs[i];
            if (leg.IsSwitchedOff() == false && leg.GetLegState().HasLanded() == false) {
                SetColliderEnabled(leg, 1, true);
                SetColliderEnabled(leg, 0, false);
            } else {
                SetColliderEnabled(leg, 1, false);
                SetColliderEnabled(leg, 0, true);
            }
        }
    }

    /// <summary>
    /// The centre of mass, inertia tensor and tensor rotation are saved before the toggle and
    /// written back after it, so swapping colliders leaves the body's mass properties as they were.
    /// The early return skips this when the collider already has the requested state.
    /// </summary>
    private void SetColliderEnabled(CubeMechLeg leg, int index, bool enabled)
    {
        if (leg.legColliders[index].enabled == enabled) {
            return;
        }
        Vector3 centerOfMass = Body.centerOfMass;
        Vector3 inertiaTensor = Body.inertiaTensor;
        Quaternion inertiaTensorRotation = Body.inertiaTensorRotation;
        leg.legColliders[index].enabled = enabled;
        Body.centerOfMass = centerOfMass;
        Body.inertiaTensor = inertiaTensor;
        Body.inertiaTensorRotation = inertiaTensorRotation;
    }

    /// <summary>
    /// Setting isJumping on every leg sends ApplyLegForces down the airborne branch and makes
    /// CanJump refuse. Only collider slot 2 stays enabled.
    /// </summary>
    public void AlignmentRectifierStarted()
    {
        _controlsEnabled = false;
        _input = Vector3.zero;
        for (int i = 0; i < Legs.Count; i++) {
            CubeMechLeg leg = Legs[i];
            LegState state = leg.GetLegState();
            SetColliderEnabled(leg, 0, false);
            SetColliderEnabled(leg, 1, false);
            SetColliderEnabled(leg, 2, true);
            state.SetContact(false);
            state.isJumping = true;
            state.DistanceToGround = float.MaxValue;
        }
    }

    public void AlignmentRectifierEnded()
    {
        // Leg states keep the airborne flags set by AlignmentRectifierStarted. UpdateJump clears
        // isJumping on each landed leg once LastStepTime has run out.
        _controlsEnabled = true;
        for (int i = 0; i < Legs.Count; i++) {
            CubeMechLeg leg = Legs[i];
            SetColliderEnabled(leg, 0, true);
            SetColliderEnabled(leg, 1, false);
            SetColliderEnabled(leg, 2, false);
        }
    }

    private void ReadInput()
    {
        ReadMachineInput();
        UpdateJumpInput();
    }

    /// <summary>
    /// The order matters: the planted state and the ideal height are refreshed before forces read
    /// them. Ground raycasting and stepping run only with controls on and no stride lock, but
    /// velocity and forces are updated every time.
    /// </summary>
    private void UpdateLeg(CubeMechLeg leg, float deltaTime)
    {
        leg.UpdatePlanted();
        if (leg.GetLegState().IsSetUp == false) {
            InitialiseLegState(leg);
        }
        UpdateIdealHeight(leg);
        if (_controlsEnabled) {
            SolveLegTarget(leg);
            if (leg.GetLegState().StrideLocked == false) {
                RaycastLegGround(leg, deltaTime);
                StepLeg(leg, deltaTime);
            }
        }
        UpdateLegVelocity(leg, deltaTime);
        ApplyLegForces(leg, deltaTime);
    }

    private void InitialiseLegState(CubeMechLeg leg)
    {
        LegState state = leg.GetLegState();
        state.IsSetUp = true;
        state.Velocity = Vector3.zero;
        state.Speed = 0f;
        // AnklePosition and PreviousPosition both start at the foot IK transform's current world
        // position, together with a zero velocity.
        state.AnklePosition = state.PreviousPosition = leg.footIKTransform.position;
    }

    private float GetTargetHeight(CubeMechLeg leg)
    {
        LegState state = leg.GetLegState();
        float height = state.IdealHeight;
        if (state.Sliding) {
            // While Sliding is set, the slide height replaces the normal ride height, and walking bob
            // is skipped.
            height = leg.GetMovement().GetIdealSlideHeight();
        } else {
            // If any leg, this one included, is past its drop time while still lifting, the target
            // is lowered once, by the bob height times the speed ratio. Example: bob height 0.2,
            // max lateral speed 4 and planar speed 2 give a ratio of 0.5, which lowers the target
            // by 0.1.
            for (int i = 0; i < Legs.Count; i++) {
                CubeMechLeg other = Legs[i];
                if (other.GetStepState().GetProgress() > other.startOfDropTime && other.GetStepState().isLifting) {
                    float planarSpeed = Vector3.Dot(state.Velocity, leg.GetLegForward() + leg.GetLegRight());
                    if (Mathf.Abs(planarSpeed) > 0.1f) {
                        float speedRatio = Mathf.Abs(planarSpeed) / leg.GetMovement().GetMaxLateralSpeed();
                        height -= leg.GetMovement().GetMaxBobHeight() * speedRatio;
                        break;
                    }
                }
            }
        }
        return height;
    }

    private void ApplyLegForces(CubeMechLeg leg, float deltaTime)
    {
        // A stride-locked leg adds no force or torque. The grounded branch needs both isJumping
        // and Suspended to be false.
        if (leg.GetLegState().StrideLocked == false) {
            UpdateStoppedPosition(leg);
            Vector3 localInput = GetLocalInput(leg);
            if (leg.GetLegState().isJumping == false && Suspended == false) {
                ApplyGroundedForces(leg, localInput, deltaTime);
            } else {
                ApplyAirborneForces(leg, localInput, deltaTime);
            }
        }
    }

    private void ApplyGroundedForces(CubeMechLeg leg, Vector3 input, float deltaTime)
    {
        Vector3 force = Vector3.zero;
        Vector3 torque = Vector3.zero;
        LegState state = leg.GetLegState();
        // Grounded forces apply only while HasLanded holds, so a leg without ground contact adds no
        // force.
        if (state.HasLanded()) {
            Vector3 forcePoint = GetForcePoint(leg);
            float targetHeight = GetTargetHeight(leg);
            Vector3 heightError = GetHeightError(leg, targetHeight);
            force += GetUpwardsForce(leg, heightError);
            force += GetUpwardsDampingForce(leg, targetHeight);
            force += GetMovingTooFastForce(leg);
            force += GetMinimumHeightForce(leg);
            // On a slope or while sliding, only the height-keeping forces apply. Drive, lateral
            // damping, the stopped pull and bob are skipped.
            if (state.Sliding == false && state.OnSlope == false) {
                force += GetLateralForce(leg, input);
                force += GetLateralDampingForce(leg, input);
                force += GetStoppedForce(leg);
                force += GetBobForce(leg, heightError, targetHeight);
            }
            torque += GetTurnDampingTorque(input);
            // The ground-align torque is an impulse, the turn torque is a local-space velocity
            // change, and the turn damping torque is added as a continuous force.
            Body.AddTorque(GetGroundAlignTorque(leg), ForceMode.Impulse);
            Body.AddRelativeTorque(GetTurnTorque(leg, input, deltaTime), ForceMode.VelocityChange);
            // The force is split 85/15. Example: a 1000 N total applies 850 N at the support point
            // near the centre of mass and 150 N at the leg itself.
            Body.AddForceAtPosition(force * 0.85f, forcePoint);
            Body.AddForceAtPosition(force * 0.15f, leg.GetLegPosition());
            Body.AddTorque(torque);
        }
    }

    private void ApplyAirborneForces(CubeMechLeg leg, Vector3 input, float deltaTime)
    {
        // The body is levelled toward world up rather than the ground. Turning is scaled by the
        // in-air turn amount.
        Vector3 alignTorque = GetUpAlignTorque(Vector3.up);
        Body.AddTorque(alignTorque, ForceMode.Impulse);
        Vector3 turnTorque = GetTurnTorque(leg, input, deltaTime);
        turnTorque *= leg.GetMovement().GetInAirTurnAmount();
        Body.AddRelativeTorque(turnTorque, ForceMode.VelocityChange);
    }

    private Vector3 GetGroundAlignTorque(CubeMechLeg leg)
    {
        Vector3 forward = _transform.forward;
        Vector3 right = _transform.right;
        Vector3 left = -right;
        // Adding the world up axis to GroundNormal blends the ground normal with vertical, so the body
        // tilts only part of the way toward a slope.
        Vector3 targetUp = leg.GetLegState().GroundNormal + Vector3.up;
        Vector3 forwardReference = Vector3.Cross(forward, targetUp);
        // When the body's up matches targetUp, Cross(forward, up) equals left and Cross(right, up)
        // equals forward, so both angles are zero. Any tilt gives a signed angle about that axis.
        // The length of targetUp does not change the angle.
        float forwardAxisAngle = SignedAngleRadians(left, forwardReference, forward);
        Vector3 rightReference = Vector3.Cross(right, targetUp);
        float rightAxisAngle = SignedAngleRadians(forward, rightReference, right);
        Vector3 forwardTorque = GetAlignTorque(forward, forwardAxisAngle);
        Vector3 rightTorque = GetAlignTorque(right, rightAxisAngle);
        return forwardTorque + rightTorque;
    }

    private Vector3 GetUpAlignTorque(Vector3 up)
    {
        Vector3 forward = _transform.forward;
        Vector3 right = _transform.right;
        Vector3 left = -right;
        Vector3 targetUp = Vector3.up;
        Vector3 forwardReference = Vector3.Cross(forward, targetUp);
        float forwardAxisAngle = SignedAngleRadians(left, forwardReference, forward);
        Vector3 rightReference = Vector3.Cross(right, targetUp);
        float rightAxisAngle = SignedAngleRadians(forward, rightReference, right);
        Vector3 forwardTorque = GetAlignTorque(forward, forwardAxisAngle);
        Vector3 rightTorque = GetAlignTorque(right, rightAxisAngle);
        return forwardTorque + rightTorque;
    }

    private Vector3 GetAlignTorque(Vector3 axis, float angle)
    {
        // The torque is proportional to the angle, less 5% of the spin already on that axis, and
        // is scaled by mass and leg share so that the legs together act on the full mass. Example:
        // 0.2 rad, 1 rad/s spin, mass 100, 4 legs: (0.2 - 0.05) × 100 × 0.25 = 3.75.
        Vector3 torque = angle * axis;
        Vector3 spin = axis * Vector3.Dot(axis, Body.angularVelocity);
        torque -= spin * 0.05f;
        torque *= Body.mass;
        torque *= _legShare;
        return torque;
    }

    private float SignedAngleRadians(Vector3 from, Vector3 to, Vector3 axis)
    {
        float angle = Vector3.Angle(from, to);
        // Vector3.Angle is unsigned, from 0 to 180. The sign comes from the cross product
        // projected on the axis, and Mathf.Sign(0) returns 1, so a parallel or opposite pair
        // counts as positive.
        float sign = Mathf.Sign(Vector3.Dot(axis, Vector3.Cross(from, to)));
        // Vector3.Angle returns degrees, and Mathf.Deg2Rad converts degrees to radians. Example: 90
        // degrees becomes about 1.571.
        angle *= sign * Mathf.Deg2Rad;
        return angle;
    }

    private Vector3 GetForcePoint(CubeMechLeg leg)
    {
        Vector3 offset = Vector3.zero;
        Vector3 toCenter = Body.worldCenterOfMass - leg.GetLegPosition();
        float radius = leg.supportRadius;
        // The point moves from the leg toward the centre of mass, by at most supportRadius.
        // Example: radius 1 with the centre 3 m away puts it 1 m inward, while a centre 0.5 m away
        // gives the centre itself.
        if (toCenter.sqrMagnitude > radius * radius) {
            offset = toCenter.normalized * radius;
        } else {
            offset = toCenter;
        }
        Vector3 point = leg.GetLegPosition() + offset;
        Vector3 fromCenter = point - Body.worldCenterOfMass;
        // Adds the component along GetUpAxis of the point's offset from the centre of mass to the
        // point.
        point += leg.GetUpAxis() * Vector3.Dot(fromCenter, leg.GetUpAxis());
        // The result is stored on the leg as well as returned.
        leg.updatedForcePoint = point;
        return point;
    }

    private Vector3 GetLocalInput(CubeMechLeg leg)
    {
        Vector3 input = _input;
        // Input is remapped into the frame of the face the leg sits on, and faces not listed keep
        // it unchanged. Example: Front negates z, so (1,0,1) becomes (1,0,-1). Back rotates 180°
        // and then negates z, so it becomes (-1,0,1).
        switch (leg.GetLegState().GetFace()) {
            case CubeFace.Front:
                input = Vector3.Reflect(input, Vector3.forward);
                break;
            case CubeFace.Back:
                input = RotateAround(input, 180f, Vector3.up);
                input = Vector3.Reflect(input, Vector3.forward);
                break;
            case CubeFace.Left:
                input = RotateAround(input, -90f, Vector3.up);
                input = Vector3.Reflect(input, Vector3.right);
                break;
            case CubeFace.Right:
                input = RotateAround(input, 90f, Vector3.up);
                input = Vector3.Reflect(input, Vector3.right);
                break;
        }
        return input;
    }

    private Vector3 RotateAround(Vector3 vector, float angle, Vector3 axis)
    {
        Quaternion rotation = Quaternion.AngleAxis(angle, axis);
        return rotation * vector;
    }

    private void ReadMachineInput()
    {
        // With no machine control, _input keeps its previous value. Each axis is reduced to -1, 0
        // or 1, and moveUpwards takes priority over moveDown.
        if (_machineControl != null) {
            _input = Vector3.zero;
            if (_machineControl.horizontalAxis > 0f) {
                _input.x = 1f;
            } else if (_machineControl.horizontalAxis < 0f) {
                _input.x = -1f;
            } else {
                _input.x = 0f;
            }
            if (_machineControl.moveUpwards) {
                _input.y = 1f;
            } else if (_machineControl.moveDown) {
                _input.y = -1f;
            } else {
                _input.y = 0f;
            }
            if (_machineControl.forwardAxis > 0f) {
                _input.z = 1f;
            } else if (_machineControl.forwardAxis < 0f) {
                _input.z = -1f;
            } else {
                _input.z = 0f;
            }
            // While reversing (z = -1) the turn input is negated. For example, x = 1 becomes -1.
            if (_input.z < -0.5f) {
                _input.x = -_input.x;
            }
        }
    }

    private void UpdateJumpInput()
    {
        // Holding up for more than 0.1 s requests a full jump, and releasing after a shorter hold
        // requests a short jump. When Suspended is set by a launch, the next read only clears it.
        // Example: a 0.05 s tap followed by release requests the half-height jump.
        if (_input.y > 0f && Suspended == false) {
            _jumpHoldTime += Time.deltaTime;
            if (_jumpHoldTime > 0.1f && CanJump()) {
                _jumpRequested = true;
            }
        } else if (_input.y <= 0f && Suspended == false) {
            if (_jumpHoldTime > 0f) {
                if (CanJump()) {
                    _shortJumpRequested = true;
                }
                _jumpHoldTime = 0f;
            }
        } else {
            Suspended = false;
        }
    }

    private bool CanJump()
    {
        for (int i = 0; i < Legs.Count; i++) {
            LegState state = Legs[i].GetLegState();
            // A jump is refused while any leg is airborne, sliding or flagged StrideLocked.
            if (state.isJumping || state.Sliding || state.StrideLocked) {
                return false;
            }
        }
        return true;
    }

    private void UpdateIdealHeight(CubeMechLeg leg)
    {
        LegState state = leg.GetLegState();
        // Crouching needs down input and a landed leg. Otherwise the standard height applies and
        // Crouching is cleared, which changes the speed limit in GetMovingTooFastForce.
        if (_input.y < 0f && state.HasLanded()) {
            state.IdealHeight = leg.GetMovement().GetIdealCrouchingHeight();
            state.Crouching = true;
        } else {
            state.IdealHeight = leg.GetMovement().GetIdealHeight();
            state.Crouching = false;
        }
    }

    private void UpdateStoppedPosition(CubeMechLeg leg)
    {
        LegState state = leg.GetLegState();
        Vector3 planarInput = _input;
        planarInput.y = 0f;
        if (state.isIdle == false) {
            // Input is quantised, so any x or z gives a squared magnitude of at least 1. The leg
            // counts as idle only when both are zero. StoppedPosition is captured once, as idling
            // starts.
            if (planarInput.sqrMagnitude < 0.1f) {
                state.isIdle = true;
                state.StoppedPosition = state.AnklePosition;
            }
        } else if (planarInput.sqrMagnitude >= 0.1f) {
            state.isIdle = false;
        }
    }

    private Vector3 GetMinimumHeightForce(CubeMechLeg leg)
    {
        Vector3 force = Vector3.zero;
        LegState state = leg.GetLegState();
        MechLegMotionValues values = leg.GetMovement();
        // The floor is the crouch height less half the height range. Example: crouch 1.0 and range
        // 0.4 give 0.8.
        float minimumHeight = values.GetIdealCrouchingHeight() - values.GetIdealHeightRange() * 0.5f;
        float downSpeed = Vector3.Dot(state.Velocity, leg.GetDownAxis());
        if (state.HasLanded() && state.DistanceToGround < minimumHeight && downSpeed > 0f) {
            // This cancels the downward speed within one step. Example: 2 m/s, 50 steps per
            // second, mass 400 and 4 legs give 2 × 50 × 400 × 0.25 = 10000 along up.
            force = leg.GetUpAxis() * downSpeed * _inverseDeltaTime * Body.mass;
            force *= _legShare;
        }
        return force;
    }

    private Vector3 GetUpwardsForce(CubeMechLeg leg, Vector3 heightError)
    {
        // heightError is at most one unit long, so this is capped at the maximum upwards force.
        Vector3 force = leg.GetMovement().GetMaxUpwardsForce() * heightError;
        return force;
    }

    private Vector3 GetUpwardsDampingForce(CubeMechLeg leg, float targetHeight)
    {
        Vector3 force = Vector3.zero;
        LegState state = leg.GetLegState();
        MechLegMotionValues values = leg.GetMovement();
        float upSpeed = Vector3.Dot(state.Velocity, leg.GetUpAxis());
        // The factor is 1 at the target height and falls linearly to 0 once the error reaches the
        // target height. Example: target 2 and distance 1.5 give 1 - 0.5/2 = 0.75.
        float heightFactor = 1f - 1f / targetHeight * Mathf.Clamp(Mathf.Abs(state.DistanceToGround - targetHeight), 0f, targetHeight);
        float damping = Mathf.Clamp(values.GetUpwardsDampingForce() * upSpeed, -values.GetMaxDampingForce(), values.GetMaxDampingForce());
        force = leg.GetDownAxis() * damping * heightFactor;
        return force;
    }

    private Vector3 GetBobForce(CubeMechLeg leg, Vector3 heightError, float targetHeight)
    {
        Vector3 force = Vector3.zero;
        LegState state = leg.GetLegState();
        MechLegMotionValues values = leg.GetMovement();
        float planarSpeed = Vector3.Dot(state.Velocity, leg.GetLegForward() + leg.GetLegRight());
        // Bob applies only when the leg is more than 0.2 from its target and has a planar speed
        // above 0.1, scaled by the fraction of max lateral speed.
        if (Mathf.Abs(targetHeight - state.DistanceToGround) > 0.2f && Mathf.Abs(planarSpeed) > 0.1f) {
            float speedRatio = Mathf.Abs(planarSpeed) / values.GetMaxLateralSpeed();
            force = values.GetMaxBobForce() * speedRatio * heightError;
        }
        return force;
    }

    private Vector3 GetHeightError(CubeMechLeg leg, float targetHeight)
    {
        LegState state = leg.GetLegState();
        MechLegMotionValues values = leg.GetMovement();
        // Returns a unit push outside the range and a linear ramp inside it. Example: with a range
        // of 0.5 and a height 0.25 below target, the result is half of GetUpAxis.
        if (state.DistanceToGround < targetHeight - values.GetIdealHeightRange()) {
            return leg.GetUpAxis();
        }
        if (state.DistanceToGround < targetHeight) {
            return leg.GetUpAxis() * (targetHeight - state.DistanceToGround) / values.GetIdealHeightRange();
        }
        if (state.DistanceToGround > targetHeight + values.GetIdealHeightRange()) {
            return leg.GetDownAxis();
        }
        if (state.DistanceToGround > targetHeight) {
            return leg.GetDownAxis() * (state.DistanceToGround - targetHeight) / values.GetIdealHeightRange();
        }
        return Vector3.zero;
    }

    private Vector3 GetTurnTorque(CubeMechLeg leg, Vector3 input, float deltaTime)
    {
        MechLegMotionValues values = leg.GetMovement();
        Vector3 torque = Vector3.zero;
        Vector3 acceleration = Vector3.zero;
        float turnRate = Vector3.Dot(Body.angularVelocity, Vector3.up);
        // Spinning past the max turn rate decelerates against the current spin whatever the input
        // is. The dt and leg-share scaling make all the legs together add one acceleration × dt.
        // Example: accel 3, dt 0.02 and 4 legs give 0.015 per leg.
        if (Mathf.Abs(turnRate) > values.GetMaxTurnRate()) {
            acceleration = Body.angularVelocity.normalized * (values.GetTurnAcceleration() * -1f);
        } else if (input.x > 0.1f) {
            acceleration = _transform.up * values.GetTurnAcceleration();
        } else if (input.x < -0.1f) {
            acceleration = -(_transform.up * values.GetTurnAcceleration());
        }
        torque = acceleration * deltaTime;
        torque *= _legShare;
        return torque;
    }

    private Vector3 GetTurnDampingTorque(Vector3 input)
    {
        Vector3 torque = Vector3.zero;
        Vector3 angularVelocity = Body.angularVelocity;
        float turnRate = Vector3.Dot(_transform.up, angularVelocity);
        // This applies only with no turn input. The up-axis spin is rotated into the inertia
        // tensor's frame, scaled by the tensor, rotated back, and divided by dt. turnRate is first
        // negated and doubled.
        if (Mathf.Abs(input.x) < 0.1f && Mathf.Abs(turnRate) > 0.01f) {
            Quaternion tensorRotation = _transform.rotation * Body.inertiaTensorRotation;
            turnRate *= -2f;
            torque += tensorRotation * Vector3.Scale(Body.inertiaTensor, Quaternion.Inverse(tensorRotation) * (_transform.up * turnRate * Mathf.Deg2Rad));
            torque *= _inverseDeltaTime;
        }
        return torque;
    }

    private Vector3 GetLateralForce(CubeMechLeg leg, Vector3 input)
    {
        Vector3 force = Vector3.zero;
        // Forward input drives along the leg's left axis and backward input along its right, with
        // input strength 1 after quantising.
        if (input.z > 0.1f) {
            force += GetDriveForce(leg, leg.GetLegLeft(), leg.GetMovement().GetMaxLateralForce(), Mathf.Abs(input.z));
        } else if (input.z < -0.1f) {
            force += GetDriveForce(leg, leg.GetLegRight(), leg.GetMovement().GetMaxLateralForce(), Mathf.Abs(input.z));
        }
        return force;
    }

    private Vector3 GetLateralDampingForce(CubeMechLeg leg, Vector3 input)
    {
        Vector3 force = Vector3.zero;
        // Each axis without input is damped on its own: z along leg right, x along leg back.
        if (input.z < 0.1f && input.z > -0.1f) {
            force += GetDampingForce(leg, leg.GetLegRight(), leg.GetMovement().GetLateralDampForce());
        }
        if (input.x < 0.1f && input.x > -0.1f) {
            force += GetDampingForce(leg, leg.GetLegBack(), leg.GetMovement().GetLateralDampForce());
        }
        return force;
    }

    private Vector3 GetDriveForce(CubeMechLeg leg, Vector3 direction, float maxForce, float amount)
    {
        float speed = Vector3.Dot(direction, leg.GetLegState().Velocity);
        // The factor is 1 at rest, 0 at max speed, and clamps to -1 beyond that. Example: max 4,
        // speed 2 gives 0.5, and speed 8 gives -1, a full push against the direction.
        float factor = Mathf.Clamp(1f - speed / leg.GetMovement().GetMaxLateralSpeed(), -1f, 1f);
        float magnitude = factor * maxForce * amount;
        Vector3 force = direction * magnitude;
        return force;
    }

    private Vector3 GetDampingForce(CubeMechLeg leg, Vector3 direction, float damping)
    {
        MechLegMotionValues values = leg.GetMovement();
        float speed = Vector3.Dot(leg.GetLegState().Velocity, direction);
        // The force opposes the velocity along the direction, and is linear in speed until clamped
        // at the maximum damping force.
        float magnitude = Mathf.Clamp(damping * speed, -values.GetMaxDampingForce(), values.GetMaxDampingForce());
        Vector3 force = -direction * magnitude;
        return force;
    }

    private Vector3 GetStoppedForce(CubeMechLeg leg)
    {
        LegState state = leg.GetLegState();
        Vector3 force = Vector3.zero;
        if (state.isIdle) {
            float inverseRadius = 1f / leg.validLegRadius;
            // The offset from the root to StoppedPosition along leg forward and right is divided
            // by validLegRadius. Example: 0.5 ahead with a radius of 2 gives 0.25 of the max
            // stopped force along forward.
            float firstOffset = Vector3.Dot(leg.GetLegForward(), state.StoppedPosition - leg.GetRootPosition());
            float firstFactor = firstOffset * inverseRadius;
            float secondOffset = Vector3.Dot(leg.GetLegRight(), state.StoppedPosition - leg.GetRootPosition());
            float secondFactor = secondOffset * inverseRadius;
            force = (leg.GetLegForward() * firstFactor + leg.GetLegRight() * secondFactor) * leg.GetMovement().GetMaxStoppedForce();
        }
        return force;
    }

    private Vector3 GetMovingTooFastForce(CubeMechLeg leg)
    {
        LegState state = leg.GetLegState();
        MechLegMotionValues values = leg.GetMovement();
        Vector3 force = Vector3.zero;
        float maxSpeed = values.GetMaxLateralSpeed();
        if (state.Crouching) {
            maxSpeed *= values.GetCrouchingSpeedScale();
        }
        if (state.HasLanded() && state.Speed > maxSpeed) {
            float factor = 1f;
            if (values.GetMaxWorkingSpeed() > maxSpeed) {
                // The factor ramps from 0 at the limit to 1 at the max working speed. Example:
                // limit 4, working 6 and speed 5 give 0.5. A working speed not above the limit
                // applies the full force.
                factor = Mathf.Clamp01((state.Speed - maxSpeed) / (values.GetMaxWorkingSpeed() - maxSpeed));
            }
            force = -1f * state.Velocity.normalized * values.GetMovingTooFastForce() * factor;
        }
        return force;
    }

    private void UpdateJump(float deltaTime)
    {
        bool anyAirborne = false;
        bool allReady = true;
        for (int i = 0; i < Legs.Count; i++) {
            CubeMechLeg leg = Legs[i];
            anyAirborne |= leg.GetLegState().isJumping;
            allReady &= leg.GetLegState().IsReadyToJump();
        }
        if (anyAirborne == false) {
            // Requests stay pending until every leg is ready, and they are cleared only on launch.
            if (_jumpRequested || _shortJumpRequested) {
                if (allReady) {
                    Suspended = true;
                    StartJump();
                    float totalHeight = 0f;
                    for (int i = 0; i < Legs.Count; i++) {
                        totalHeight += Legs[i].GetMovement().GetJumpHeight();
                    }
                    float jumpHeight = totalHeight / Legs.Count;
                    if (_shortJumpRequested) {
                        jumpHeight *= 0.5f;
                    }
                    // v = √(2gh) reaches the averaged height. Example: 2 m with g = 9.81 gives
                    // about 6.26 m/s. The short jump halves the height.
                    float jumpSpeed = Mathf.Sqrt(2f * jumpHeight * Physics.gravity.magnitude);
                    // If the body's up is within 70° of world up, the launch goes straight up.
                    // Otherwise it goes along the body's up.
                    if (Vector3.Angle(Vector3.down, -_transform.up) < 70f) {
                        Body.AddForce(Vector3.up * jumpSpeed, ForceMode.VelocityChange);
                    } else {
                        Body.AddForce(_transform.up * jumpSpeed, ForceMode.VelocityChange);
                    }
                    _jumpRequested = false;
                    _shortJumpRequested = false;
                }
            }
        } else if (Suspended == false) {
            // After launch, LastStepTime counts down from StepHeight, and after that each leg
            // clears isJumping once it has landed.
            LastStepTime -= deltaTime;
            if (LastStepTime <= 0f) {
                for (int i = 0; i < Legs.Count; i++) {
                    LegState state = Legs[i].GetLegState();
                    if (state.HasLanded()) {
                        state.isJumping = false;
                    }
                }
            }
        }
    }

    private void StartJump()
    {
        LastStepTime = StepHeight;
        for (int i = 0; i < Legs.Count; i++) {
            CubeMechLeg leg = Legs[i];
            leg.GetLegState().isJumping = true;
            leg.GetStepState().jumpEffectPending = true;
        }
    }

    private void StabiliseInAir(float deltaTime)
    {
        bool anyGrounded = false;
        for (int i = 0; i < Legs.Count; i++) {
            LegState state = Legs[i].GetLegState();
            if (state.HasLanded()) {
                anyGrounded = true;
                break;
            }
        }
        if (anyGrounded == false && Body != null) {
            // Real time since the last grounded update drives this. Full strength lasts
            // _stabiliseFullDuration, then fades linearly over _stabiliseFadeDuration. With the
            // defaults, 1.5 s in gives half, 45.
            float airTime = Time.realtimeSinceStartup - _lastGroundedTime;
            if (airTime < _stabiliseFullDuration + _stabiliseFadeDuration) {
                Vector3 torque = Vector3.zero;
                Vector3 angles = _transform.localRotation.eulerAngles;
                angles.y = 0f;
                // Euler angles are wrapped to ±180, so 350° becomes -10°. Yaw is zeroed and
                // skipped below.
                if (angles.x > 180f) {
                    angles.x -= 360f;
                }
                if (angles.z > 180f) {
                    angles.z -= 360f;
                }
                Vector3 angularVelocity = Quaternion.Inverse(_transform.rotation) * Body.angularVelocity * Mathf.Rad2Deg;
                angularVelocity.y = 0f;
                float scale;
                Vector3 targetAngles = -angles;
                Vector3 scales = Vector3.zero;
                float acceleration = _stabiliseMaxAcceleration;
                if (airTime > _stabiliseFullDuration) {
                    acceleration *= 1f - Mathf.Clamp01((airTime - _stabiliseFullDuration) / _stabiliseFadeDuration);
                }
                scale = _stabiliseAngleScale / acceleration;
                Vector3 stoppingAngles = angularVelocity;
                for (int i = 0; i < 3; i++) {
                    if (i != 1) {
                        scales[i] = scale;
                        stoppingAngles[i] *= scales[i];
                        // The spin times scale estimates the angle needed to stop. If that exceeds
                        // the remaining angle the torque brakes the spin, otherwise it pushes
                        // toward level.
                        if (Mathf.Abs(stoppingAngles[i]) > Mathf.Abs(targetAngles[i])) {
                            torque[i] = -acceleration * deltaTime * Mathf.Sign(angularVelocity[i]);
                        } else {
                            torque[i] = -acceleration * deltaTime * Mathf.Sign(Mathf.Abs(angularVelocity[i]) - acceleration) * Mathf.Sign(targetAngles[i]);
                        }
                    }
                }
                Body.AddRelativeTorque(torque * Mathf.Deg2Rad, ForceMode.VelocityChange);
            }
        } else {
            _lastGroundedTime = Time.realtimeSinceStartup;
        }
    }

    private void CheckMass()
    {
        // Masses are compared rounded to whole units, so 100.4 and 100.2 (both 100) do not trigger
        // a redistribution.
        if (Mathf.RoundToInt(Body.mass) != Mathf.RoundToInt(_lastMass)) {
            DistributeMass();
        }
    }

    private void DistributeMass()
    {
        if (Body != null) {
            _legShare = 1f / Legs.Count;
            _lastMass = Body.mass;
            float massPerLeg = _lastMass / Legs.Count;
            for (int i = 0; i < Legs.Count; i++) {
                LegState state = Legs[i].GetLegState();
                state.MassShare = massPerLeg;
            }
        }
    }

    private IMachineControl _machineControl;
    /// <summary>
    /// Each axis holds -1, 0 or 1: x is turn, y is jump or crouch, z is forward.
    /// </summary>
    private Vector3 _input;
    private float _lastGroundedTime;
    private float _lastMass;
    private bool _jumpRequested;
    private bool _shortJumpRequested;
    private float _jumpHoldTime;
    private Transform _transform;
    private float _legShare;
    private bool _initialised;
    /// <summary>
    /// The stabiliser values are in degrees, because the torque is converted with Deg2Rad before it
    /// is applied as a velocity change.
    /// </summary>
    private float _stabiliseAngleScale = 60f;
    private float _stabiliseMaxAcceleration = 90f;
    private float _stabiliseFullDuration = 1f;
    private float _stabiliseFadeDuration = 1f;
    private float _inverseDeltaTime = 1f;
    private bool _controlsEnabled = true;
}
