/*
 * Shared leg logic for cube mechs. Subclasses implement StepLegs and UpdateLegs and build them
 * from the protected helpers: UpdateLegVelocity, StepLeg (raycast placement), RaycastLegGround
 * (ground refresh), SolveLegTarget (IK ankle) and TickLegs (gait). All per-leg results go into the
 * state object returned by GetLegState, so each helper reads what the earlier ones wrote. Each leg
 * is held both in Legs and in the CubeMechGaitController, and AddLeg and RemoveLeg keep the two in
 * step. SetPlayerId must be called before SolveLegTarget, which uses the id to look up the
 * player's target entry.
 */
using UnityEngine;

internal abstract class CubeLegController {
    protected UnityEngine.Rigidbody Body;
    /// <summary>
    /// When set, StepLeg skips every raycast and clears the leg's contact and support, and
    /// RaycastLegGround does nothing.
    /// </summary>
    protected bool Suspended;
    protected float LastStepTime;
    protected TargetEntryCache Source;
    protected CubeMechGaitController LegTracker;

    protected System.Collections.Generic.List<Simulation.CubeMechLeg> Legs = new System.Collections.Generic.List<Simulation.CubeMechLeg>();

    protected float StepHeight = 0.6f;
    protected int rayCollisionMask = PhysicsLayers.LegGroundMask;
    /// <summary>
    /// One solver and one result are reused for every leg, so each SolveLegTarget call overwrites
    /// the previous call's data.
    /// </summary>
    LegIk.LegIkSolver anklePositionFloorInfo = new LegIk.LegIkSolver();
    LegIk.IkResult anklePositionInfo = default(LegIk.IkResult);
    private int _playerId;
    public abstract void StepLegs(float deltaTime);
    public abstract void UpdateLegs(float deltaTime);
    public CubeLegController(UnityEngine.Rigidbody body, TargetEntryCache source) {
        Body = body;
        Source = source;
        LegTracker = new CubeMechGaitController(Body.gameObject);
    }
    /// <summary>
    /// Unlocks the stride before the leg is registered. RemoveLeg must be used to take the leg out
    /// of both the list and the gait controller.
    /// </summary>
    public virtual void AddLeg(Simulation.CubeMechLeg leg) {
        var logic = leg.GetLegState();
        logic.StrideLocked = false;
        Legs.Add(leg);
        LegTracker.AddLeg(leg);
    }
    public virtual void RemoveLeg(Simulation.CubeMechLeg leg) {
        Legs.Remove(leg);
        LegTracker.RemoveLeg(leg);
    }
    public void SetPlayerId(int playerId) {
        _playerId = playerId;
    }
    protected void TickLegs(float deltaTime) {
        LegTracker.Tick(deltaTime);
    }
    /// <summary>
    /// Finite-difference velocity, so deltaTime must be above zero. For example, a move of 0.1
    /// units in 0.02 s gives speed 5. The first call measures from whatever PreviousPosition
    /// already holds.
    /// </summary>
    protected void UpdateLegVelocity(Simulation.CubeMechLeg leg, float deltaTime) {
        var logic = leg.GetLegState();
        var legPosition = leg.GetLegPosition();
        logic.Velocity = (legPosition - logic.PreviousPosition) / deltaTime;
        logic.Speed = logic.Velocity.magnitude;
        logic.PreviousPosition = legPosition;
    }

    protected void SolveLegTarget(Simulation.CubeMechLeg leg) {
        var logic = leg.GetLegState();
        // The origin is pushed one foot diameter (twice the first foot collider's radius) along
        // the leg, and the leg's local position is turned into a grid cell for the solver.
        float footDiameter = leg.FootColliders[0].radius * 2f;
        Vector3 origin = leg.GetLegPosition() + leg.GetLegDirection() * footDiameter;
        Byte3 cell = MuzzleLocator.ToGridPosition(leg.transform.localPosition,TargetType.Player);
        anklePositionFloorInfo.Setup(origin, Body, leg.GetLegPosition(), leg.GetLegDirection(), leg.maxLegLength, Source.Get(TargetType.Player, _playerId), TargetType.Player, cell);

        bool floorFound = LegIk.Solve(anklePositionFloorInfo, ref anklePositionInfo);
        // On success the grid point is turned back into world space and pushed to the leg;
        // otherwise only AnkleFound is cleared and the previous AnklePosition stays.
        if(floorFound) {
            logic.AnkleFound = true;
            logic.AnklePosition = MuzzleLocator.ToWorldPosition(anklePositionInfo.Point, Body,TargetType.Player);
            logic.AnklePosition.Set(leg.GetLegPosition().x, logic.AnklePosition.y, leg.GetLegPosition().z);
            leg.SetAnklePosition(logic.AnklePosition);
        } else {
            leg.GetLegState().AnkleFound = false;
        }
    }

    /// <summary>
    /// Only refreshes data for a leg already classed as on ground or on a slope; it never changes
    /// the contact flags. A planted leg that is not slide-reversed aims its ray from the root
    /// toward the plant point, and the range is twice the leg length.
    /// </summary>
    protected void RaycastLegGround(Simulation.CubeMechLeg leg, float deltaTime) {
        if(!Suspended) {
            RaycastHit hit;
            var logic = leg.GetLegState();
            var projectionVectorToHit = leg.GetLegDirection();
            if(logic.Planted && !logic.SlideReversed) {
                projectionVectorToHit = logic.PlantPoint - leg.GetRootPosition();
            }

            bool hitGround = TryRaycastGround(leg.GetLegPosition(), projectionVectorToHit, leg.maxLegLength * 2f, out hit);
            if(hitGround) {
                if(logic.OnGround || logic.OnSlope) {
                    logic.GroundNormal = hit.normal;
                    logic.DistanceToGround = Vector3.Distance(leg.GetLegPosition(), hit.point);
                    // Slope legs and IK legs snap both the ankle and the plant point to the hit,
                    // and IK legs also store it as their ground point.
                    if(logic.OnSlope || leg.IsIkLeg()) {
                        if(leg.IsIkLeg() ) {
                            leg.GetIkData().GroundPoint = hit.point;
                        }
                        logic.AnklePosition = hit.point;
                        logic.PlantPoint = hit.point;
                    }
                    return;
                }
            }
        }
    }

    /// <summary>
    /// A physics hit counts only if IsValidGround also accepts it.
    /// </summary>
    private bool TryRaycastGround(Vector3 origin, Vector3 direction, float legLength, out RaycastHit hit) {
        if(Physics.Raycast(origin, direction, out hit, legLength, rayCollisionMask) && IsValidGround(hit, direction)) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Predicts where the foot will be by adding velocity times velocityScale (callers pass
    /// deltaTime) to the foot-to-ankle offset, and compares squared lengths. With radius 0.5 and
    /// offset (0.3,0,0.3), 0.18 ≤ 0.25 gives true. Unplanted legs always give false.
    /// </summary>
    private bool IsWithinPlantRadius(Simulation.CubeMechLeg leg, Vector3 origin, float sphereRadius, float velocityScale) {
        var logic = leg.GetLegState();
        Vector3 offset = leg.GetFootPosition() - logic.AnklePosition + logic.Velocity * velocityScale;
        if(logic.Planted && offset.sqrMagnitude <= sphereRadius * sphereRadius) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// A hit is accepted when the dot of its normal with the ray direction is below 0.08660254, so
    /// surfaces facing the ray pass. A normal pointing further along the ray is rejected.
    /// </summary>
    private bool IsValidGround(RaycastHit hit,  Vector3 direction) {
        float dotResult = Vector3.Dot(hit.normal, direction);
        bool isValid = dotResult < 0.08660254f;
        if(!isValid)
            return false;
        return dotResult < 0.08660254f;
    }

    /// <summary>
    /// A small slide state machine. The first slope contact starts a slide against the current
    /// velocity. While sliding on a slope, velocity that turns to a non-negative dot with that
    /// direction marks the slide reversed. Reaching ground ends an unreversed slide. SlideReversed
    /// itself is cleared only in ClassifyGround.
    /// </summary>
    private void UpdateSlide(Simulation.CubeMechLeg leg) {
        var logic = leg.GetLegState();
        if(!logic.Sliding && logic.OnSlope)
        {
            logic.Sliding = true;
            logic.SlideDirection = -logic.Velocity;
        } else if(logic.Sliding && !logic.SlideReversed) {
            if(logic.OnSlope) {
                float dotValueSlidingLeg = Vector3.Dot(logic.SlideDirection, logic.Velocity);
                if(dotValueSlidingLeg >= 0.0f) {
                    logic.SlideReversed = true;
                }
            } else if(logic.OnGround) {
                logic.Sliding = false;
            }
        }
    }

    private void ClassifyGround(Simulation.CubeMechLeg leg, RaycastHit hit) {
        var logic = leg.GetLegState();
        float dotValue = Vector3.Dot(Vector3.up, hit.normal);
        // The clamp keeps Acos defined when rounding pushes the dot slightly outside [-1, 1].
        dotValue = Mathf.Clamp(dotValue, -1.0f, 1.0f);
        float valueToNormalizedSlope = Mathf.Acos(dotValue);
        valueToNormalizedSlope *= Mathf.Rad2Deg;
        float maxSlopeForGroundValidation = 60.0f; 
        // A slide-reversed leg needs flatter ground (under 55° rather than 60°). A 58° surface
        // therefore counts as ground normally but as slope after a reversal.
        if(logic.SlideReversed) {
            maxSlopeForGroundValidation -= 5.0f;
        }
        if(valueToNormalizedSlope < maxSlopeForGroundValidation) {
            logic.OnGround = true;
            logic.OnSlope = false;
            logic.SlideReversed = false;
        } else if(valueToNormalizedSlope < 80.0f) {
            logic.OnGround = false;
            logic.OnSlope = true;
        } else {
            logic.OnGround = false;
            logic.OnSlope = false;
            logic.SetContact(false);
            logic.SlideReversed = false;
        }
    }

    private void UpdateSupport(Simulation.CubeMechLeg leg)
    {
        var logic = leg.GetLegState();
        bool wasSupported = logic.IsSupported();
        // A leg's first supported step resets its IK floor offset before it is marked supported,
        // so the drop check below still sees the earlier unsupported state.
        if(!wasSupported)
        {
            leg.GetIkData().FloorOffset = 0f;
            logic.SetSupported(true);
        }

        float dotResultUpwards = Vector3.Dot(logic.Velocity, Vector3.up);
        // A leg that was unsupported until now and falls fast is dropped.
        if(!wasSupported && dotResultUpwards < -2.0f) {
            leg.GetIkData().ForceDrop = true;
        }
    }

    private void SetLegPlacement(Simulation.CubeMechLeg leg, RaycastHit hit, float deltaTime) {
        var logic = leg.GetLegState();
        logic.SetContact(true);
        logic.HitNormal = hit.normal;

        // The && binds first. The ankle moves to the hit when IK is fully active (not light) or
        // when the predicted foot has left half the valid radius. A planted leg's plant point
        // follows the ankle.
        if(leg.GetIkData().IkActive && !leg.GetIkData().LightIk || !IsWithinPlantRadius(leg, hit.point, leg.validLegRadius * 0.5f, deltaTime)) {
            logic.AnklePosition = hit.point;
            if(logic.Planted) {
                logic.PlantPoint = logic.AnklePosition;
            }
        }
    }

    /// <summary>
    /// Two placement tries. The first is along the leg direction, leaning toward the velocity when
    /// the leg is unplanted and moving. The second, made only if the leg points within 70° of
    /// straight down, turns the ray by up to 45° toward the planar motion. If neither try places
    /// the leg, it loses contact and support.
    /// </summary>
    protected void StepLeg(Simulation.CubeMechLeg leg, float deltaTime) {
        var logic = leg.GetLegState();
        float maxLegLength = leg.maxLegLength;
        if(!Suspended) {
            float footRadius = leg.FootColliders[0].radius;
            Vector3 origin = leg.GetLegPosition() + leg.GetLegDirection() * footRadius;
            maxLegLength -= footRadius;
            Vector3 direction = leg.GetLegDirection();
            // Scales the lean and the turn angle. For example, speed 5 against a maximum lateral
            // speed of 10 gives 0.5, which is a 22.5° turn on the second try.
            float speedRatio = Mathf.Clamp01(logic.Speed / leg.GetMovement().GetMaxLateralSpeed());
            if(!logic.Planted && Mathf.Abs(logic.Speed) > 0.1f) {
                direction = direction + logic.Velocity.normalized * (leg.validLegRadius * 0.5f * leg.percentageOfForwardStride) * speedRatio;
            }

            bool placed= TryFindPlacementOnFloor(leg, origin, direction, maxLegLength, deltaTime);
            if(placed)
                return;
            if(Vector3.Angle(Vector3.down, leg.GetLegDirection()) < 70f) {
                float upAmount = Vector3.Dot(leg.GetUpAxis(), logic.Velocity);
                Vector3 planarVelocity = logic.Velocity - leg.GetUpAxis() * upAmount;
                Quaternion rotation = Quaternion.AngleAxis(45f * speedRatio, Vector3.Cross(planarVelocity.normalized, leg.GetLegDirection()));
                direction = rotation * leg.GetLegDirection();
                placed = TryFindPlacementOnFloor(leg, origin, direction, maxLegLength, deltaTime);
                if(placed)
                    return;
            }
        }

        logic.SetContact(false);
        logic.SetSupported(false);
    }

    private bool TryFindPlacementOnFloor(Simulation.CubeMechLeg leg, Vector3 origin, Vector3 direction, float legLength, float deltaTime) {
        RaycastHit hit;
        var logic = leg.GetLegState();
        bool isValidRaycastHit = TryRaycastGround(origin, direction, legLength, out hit);
        if(isValidRaycastHit) {
            // Classification runs on every valid hit, so OnGround and OnSlope change even when the
            // method returns false. An already supported leg is accepted on a slope as well.
            ClassifyGround(leg, hit);
            if(logic.OnGround || logic.IsSupported()) {
                UpdateSupport(leg);
                UpdateSlide(leg);
                SetLegPlacement(leg, hit, deltaTime);
                return true;
            }
        }

        return false;
    }
}
