/*
 * Drives the stepping of a set of mech legs each frame, cycling step groups so that legs in the
 * current group lift while the rest stay planted. AddLeg and RemoveLeg rebuild the groups by
 * splitting _legs into rows of equal root z and numbering each row's legs by x, with the direction
 * alternating between rows. Tick advances the shared step timer and group, refreshes sounds, then
 * takes each leg through foot enabling, step start, foot motion, airborne poses and ground
 * alignment, in that order. Per-leg progress lives in each leg's LegStepState and LegState, which
 * these methods read and write in turn.
 */
using System.Collections.Generic;
using Simulation;
using Svelto.DataStructures;
using UnityEngine;

internal sealed class CubeMechGaitController
{
	private MechLegSoundPlayer _soundPlayer;
	private LegEffectPlayer _effectPlayer;
	/// <summary>
	/// Time since the group last advanced; it is reset to zero on each advance, and StartStep reads
	/// it to fit a step into the slot's remaining time.
	/// </summary>
	private float _stepTimer;
	private int _currentStepGroup;
	/// <summary>
	/// Set to 1 by ResetMaxStepGroup, which gives two groups, 0 and 1, that take turns.
	/// </summary>
	private int _maxStepGroup;
	private float _maxStepInterval = 0.5f;
	private float _stepInterval = 0.3f;
	/// <summary>
	/// Order matters here, because a row is a run of neighbouring entries with equal root z.
	/// </summary>
	private FasterList<CubeMechLeg> _legs = new FasterList<CubeMechLeg>();

	public CubeMechGaitController(GameObject root)
	{
		_soundPlayer = new MechLegSoundPlayer(root);
		_effectPlayer = new LegEffectPlayer();
	}

	public void AddLeg(CubeMechLeg leg)
	{
		_legs.Add(leg);
		// Starts the leg at GetJumpFootPosition with isJumping set, then rebuilds every group since a new leg can shift
		// the rows.
		leg.SetFootPosition(leg.GetJumpFootPosition());
		leg.GetLegState().isJumping = true;
		leg.GetLegState().SetContact(false);
		AssignStepGroups();
	}

	/// <summary>
	/// Stops the skid effect before the leg leaves the list, and silences all sounds once no legs
	/// remain.
	/// </summary>
	public void RemoveLeg(CubeMechLeg leg)
	{
		StopSkidding(leg);
		_legs.Remove(leg);
		if (_legs.Count == 0)
		{
			_soundPlayer.StopAllSounds();
		}
		AssignStepGroups();
	}

	private void StopSkidding(CubeMechLeg leg)
	{
		_effectPlayer.StopSkiddingEffect(leg);
	}

	private void ResetMaxStepGroup()
	{
		_maxStepGroup = 1;
	}

	/// <summary>
	/// Numbering carries across rows, and the direction flips after each multi-leg row. With two
	/// rows of two legs, the front row gets left 0 and right 1 and the back row gets right 0 and
	/// left 1, so diagonal legs share a group. A single-leg row flips the direction only when the
	/// row before it was also single.
	/// </summary>
	private void AssignStepGroups()
	{
		int stepGroup = 0;
		bool forward = true;
		bool previousRowSingle = false;
		ResetMaxStepGroup();
		for (int i = 0; i < _legs.Count; i++)
		{
			List<CubeMechLeg> row = GetRowStartingAt(i);
			stepGroup = AssignRow(row, stepGroup, forward);
			if (previousRowSingle || row.Count > 1)
			{
				forward = !forward;
				previousRowSingle = false;
			}
			else
			{
				previousRowSingle = true;
			}
			i += row.Count - 1;
		}
	}

	private int AssignRow(List<CubeMechLeg> row, int stepGroup, bool forward)
	{
		if (forward)
		{
			for (int i = 0; i < row.Count; i++)
			{
				row[i].GetStepState().stepIndex = stepGroup;
				if (++stepGroup > _maxStepGroup)
				{
					stepGroup = 0;
				}
			}
		}
		else
		{
			for (int i = row.Count - 1; i >= 0; i--)
			{
				row[i].GetStepState().stepIndex = stepGroup;
				if (++stepGroup > _maxStepGroup)
				{
					stepGroup = 0;
				}
			}
		}
		return stepGroup;
	}

	/// <summary>
	/// Takes consecutive legs from start whose root z lies within 0.001 of the first one's, stops
	/// at the first mismatch, then sorts them by ascending x. Legs with an equal z further down the
	/// list start another row.
	/// </summary>
	private List<CubeMechLeg> GetRowStartingAt(int start)
	{
		float rowZ = _legs[start].GetRootPosition().z;
		List<CubeMechLeg> row = new List<CubeMechLeg>();
		for (int i = start; i < _legs.Count; i++)
		{
			CubeMechLeg leg = _legs[i];
			Vector3 position = leg.GetRootPosition();
			if (Mathf.Abs(position.z - rowZ) < 0.001f)
			{
				row.Add(leg);
			}
			else
			{
				break;
			}
		}
		row.Sort(CompareByX);
		return row;
	}

	public void Tick(float deltaTime)
	{
		// Timing runs first, so every leg this frame sees the same stepRequested flags and
		// interval.
		UpdateStepTiming(deltaTime);
		_soundPlayer.UpdateFromLegs(_legs);
		for (int i = 0; i < _legs.Count; i++)
		{
			CubeMechLeg leg = _legs[i];
			// The first leg without footTransform ends the whole tick, so legs after it are not updated
			// this frame.
			if (leg.footTransform == null)
			{
				return;
			}
			UpdateLeg(leg, deltaTime);
		}
	}

	private void UpdateStepTiming(float deltaTime)
	{
		UpdateStepInterval();
		_stepTimer += deltaTime;
		// The timer restarts at zero rather than keeping the overshoot. Legs in the new group are
		// flagged, and others are cleared unless they are mid-lift, in which case FinishStep
		// clears the flag later.
		if (_stepTimer >= _stepInterval)
		{
			_stepTimer = 0f;
			if (++_currentStepGroup > _maxStepGroup)
			{
				_currentStepGroup = 0;
			}
			for (int i = 0; i < _legs.Count; i++)
			{
				LegStepState step = _legs[i].GetStepState();
				if (step.stepIndex == _currentStepGroup)
				{
					step.stepRequested = true;
				}
				else if (!step.isLifting)
				{
					step.stepRequested = false;
				}
			}
		}
	}

	/// <summary>
	/// The interval is the shortest stride divided by the highest speed, capped at
	/// _maxStepInterval. For example, radius 1.2 at 0.5 gives a 0.6 stride, which is 0.3 s at speed
	/// 2 and 0.6 s at speed 1, capped to 0.5. A zero top speed makes the quotient infinite for a
	/// positive stride, so the cap applies.
	/// </summary>
	private void UpdateStepInterval()
	{
		float maxSpeed = 0f;
		float minStride = float.MaxValue;
		for (int i = 0; i < _legs.Count; i++)
		{
			CubeMechLeg leg = _legs[i];
			maxSpeed = Mathf.Max(maxSpeed, leg.GetLegState().Speed, leg.GetMovement().GetMaxLateralSpeed());
			minStride = Mathf.Min(minStride, leg.validLegRadius * leg.percentageOfStrideLength);
		}
		_stepInterval = Mathf.Min(minStride / maxSpeed, _maxStepInterval);
		if (_maxStepGroup == 2)
		{
			_stepInterval *= 0.6f;
		}
	}

	private void UpdateLeg(CubeMechLeg leg, float deltaTime)
	{
		// Legs with StrideLocked set skip all stepping.
		if (!leg.GetLegState().StrideLocked)
		{
			UpdateFootEnabled(leg);
			TryStartStep(leg);
			MoveFoot(leg, deltaTime);
			UpdateAirborne(leg, deltaTime);
			AlignFootToGround(leg);
		}
	}

	/// <summary>
	/// Roll and pitch are the angles between HitNormal crossed with the leg's forward and right
	/// axes and the level projections of those crosses, each signed by a dot product; yaw is the
	/// leg's own yaw plus 90 degrees. A cross with straight-up HitNormal is already level, so on
	/// flat ground only yaw remains.
	/// </summary>
	private void AlignFootToGround(CubeMechLeg leg)
	{
		LegState state = leg.GetLegState();
		if (!state.isJumping)
		{
			Vector3 legRight = leg.GetLegRight();
			Vector3 legForward = leg.GetLegForward();
			Vector3 groundNormal = state.HitNormal;
			Vector3 forwardCross = Vector3.Cross(-legForward, groundNormal);
			Vector3 rightCross = Vector3.Cross(legRight, groundNormal);
			Vector3 flatForwardCross = Vector3.ProjectOnPlane(forwardCross, Vector3.up);
			Vector3 flatRightCross = Vector3.ProjectOnPlane(rightCross, Vector3.up);
			float roll = Vector3.Angle(forwardCross, flatForwardCross);
			float pitch = Vector3.Angle(rightCross, flatRightCross);
			float rollSign = Mathf.Sign(Vector3.Dot(legForward, Vector3.Cross(-legRight, flatForwardCross)));
			float pitchSign = Mathf.Sign(Vector3.Dot(legRight, Vector3.Cross(-legForward, flatRightCross)));
			roll *= rollSign;
			pitch *= pitchSign;
			Quaternion rotation = Quaternion.Euler(pitch, leg.transform.eulerAngles.y + 90f, roll);
			leg.actualFootTransform.rotation = rotation;
		}
	}

	private void UpdateFootEnabled(CubeMechLeg leg)
	{
		// footDisabled holds the last applied state, so the collider is set only once per change.
		if (leg.footDisabled != leg.IsSwitchedOff())
		{
			leg.footDisabled = leg.IsSwitchedOff();
			leg.GetFootCollider().enabled = !leg.IsSwitchedOff();
		}
	}

	private void TryStartStep(CubeMechLeg leg)
	{
		LegState state = leg.GetLegState();
		LegStepState step = leg.GetStepState();
		if (!leg.IsSwitchedOff())
		{
			// Starts a step on its group's turn when not already airborne, or at any time when HasLanded
			// and WantsStepOutOfTurn are both true.
			if (step.stepRequested && !step.isTouchingDown || state.HasLanded() && state.WantsStepOutOfTurn())
			{
				// A gap over 0.6 (0.36 squared) on landed ground starts a lifted step. In every
				// other case, including out-of-turn or unlanded ones, a gap over 0.15 starts a
				// planted slide. For example, a 0.3 gap slides and a 0.1 gap does nothing.
				if (IsFarFromTarget(leg))
				{
					StartStep(leg);
				}
				else if (IsSlightlyOffTarget(leg))
				{
					step.isPlanted = true;
					StartStep(leg);
				}
			}
		}
	}

	private bool IsFarFromTarget(CubeMechLeg leg)
	{
		LegState state = leg.GetLegState();
		float distanceSquared = (state.AnklePosition - leg.GetFootPosition()).sqrMagnitude;
		return distanceSquared > 0.36f && !state.WantsStepOutOfTurn() && state.HasLanded();
	}

	private bool IsSlightlyOffTarget(CubeMechLeg leg)
	{
		float distanceSquared = (leg.GetLegState().AnklePosition - leg.GetFootPosition()).sqrMagnitude;
		return distanceSquared > 0.0225f;
	}

	private void StartStep(CubeMechLeg leg)
	{
		LegStepState step = leg.GetStepState();
		// A leg that is already lifting only gets a new target. A fresh step lasts the slot's
		// remaining time but at least animationTimeFastStep; for example, a 0.3 interval minus 0.1
		// elapsed gives 0.2. Its start is saved in footTransform's local frame so that AnimateStep
		// can rebuild it from the moving root.
		if (!step.isLifting)
		{
			step.stepDuration = Mathf.Max(_stepInterval - _stepTimer, leg.animationTimeFastStep);
			step.elapsedTime = 0f;
			Vector3 localOffset = Quaternion.Inverse(leg.footTransform.rotation) * (leg.GetFootPosition() - leg.GetRootPosition());
			step.startOffset = localOffset;
		}
		step.stepTarget = leg.GetLegState().AnklePosition;
		step.isLifting = true;
	}

	private void MoveFoot(CubeMechLeg leg, float deltaTime)
	{
		LegState state = leg.GetLegState();
		// While Planted and Sliding are both true, or StrideLocked is set, the foot snaps to its target with no
		// step animation.
		if (state.Planted && state.Sliding || state.StrideLocked)
		{
			leg.SetFootPosition(state.AnklePosition);
			if (!state.StrideLocked)
			{
				_effectPlayer.PlaySkiddingEffect(leg, leg.GetFootPosition());
			}
		}
		else
		{
			if (!leg.legEffects.skiddingEffectHidden)
			{
				_effectPlayer.StopSkiddingEffect(leg);
			}
			LegStepState step = leg.GetStepState();
			if (step.isLifting)
			{
				step.elapsedTime += deltaTime;
				if (step.elapsedTime < step.stepDuration)
				{
					// The step finishes a frame early if the next frame would overrun. With a
					// duration of 0.3 and 0.12 s frames, the second frame is at 0.24, sees 0.36
					// ahead, and lands the foot.
					if (step.elapsedTime + deltaTime > step.stepDuration)
					{
						FinishStep(leg);
					}
					else
					{
						AnimateStep(leg);
					}
				}
				else
				{
					FinishStep(leg);
				}
			}
			else
			{
				// A resting foot is pinned to its last target and facing every frame.
				leg.SetFootPosition(step.stepTarget);
				leg.SetFootFacing(step.footFacing);
			}
		}
	}

	private void FinishStep(CubeMechLeg leg)
	{
		LegStepState step = leg.GetStepState();
		LegState state = leg.GetLegState();
		// Clearing stepRequested and isLifting makes the leg wait for its group's next turn. The
		// footFacing set here is what MoveFoot reapplies while the foot rests.
		leg.SetFootPosition(step.stepTarget);
		step.stepRequested = false;
		step.isLifting = false;
		// isPlanted is cleared before the check below, so that check's !isPlanted test always passes.
		step.isPlanted = false;
		step.elapsedTime = step.stepDuration;
		step.footFacing = -leg.GetLegRight();
		state.SetStepOutOfTurn(false);
		// Effects and sounds play only on a real grounded footfall, not on jump or landing frames
		// or when Sliding is set.
		if (!step.landingEffectPending && !step.jumpEffectPending && state.HasLanded() && !state.Sliding && !step.isPlanted)
		{
			_effectPlayer.PlayWalkingEffect(leg, leg.GetFootPosition());
			if (!state.Crouching)
			{
				_soundPlayer.PlayJumpSound(leg, _maxStepGroup, _legs.Count);
			}
			else
			{
				_soundPlayer.PlayLandSound(leg, _maxStepGroup, _legs.Count);
			}
			step.footfallSpeed = state.Speed;
		}
	}

	private void AnimateStep(CubeMechLeg leg)
	{
		LegStepState step = leg.GetStepState();
		// The curve-mapped progress scales the whole offset from a start that is rebuilt from the
		// current root, so the start follows the body. A curve value of 0.5 puts the foot halfway,
		// plus any lift.
		float progress = leg.footMovementCurve.Evaluate(step.GetProgress());
		Vector3 start = leg.GetRootPosition() + leg.footTransform.rotation * step.startOffset;
		Vector3 movement = (step.stepTarget - start) * progress;
		Vector3 lift = Vector3.zero;
		if (!step.isPlanted)
		{
			// Lift along GetUpAxis follows the height curve; sliding steps with isPlanted stay on the ground.
			lift = leg.GetUpAxis() * leg.animationHeight * leg.footHeightCurve.Evaluate(step.GetProgress());
		}
		else if (leg.GetLegState().WantsStepOutOfTurn())
		{
			// A sliding step while WantsStepOutOfTurn is true jumps straight to the target instead of easing.
			movement = step.stepTarget - start;
		}
		leg.SetFootPosition(start + movement + lift);
		leg.SetFootFacing(leg.transform.parent.forward);
	}

	private void UpdateAirborne(CubeMechLeg leg, float deltaTime)
	{
		LegStepState step = leg.GetStepState();
		if (step.jumpEffectPending)
		{
			_effectPlayer.PlayJumpEffect(leg, leg.GetFootPosition());
			step.jumpEffectPending = false;
		}
		// While not grounded the foot goes to a fixed pose, GetJumpFootPosition or GetFallFootPosition depending on isJumping,
		// starting a fast half-length step once.
		if (!leg.IsSwitchedOff() && !leg.GetLegState().HasLanded())
		{
			Vector3 target = Vector3.zero;
			if (leg.GetLegState().isJumping)
			{
				target = leg.GetJumpFootPosition();
			}
			else
			{
				target = leg.GetFallFootPosition();
			}
			// isTouchingDown marks that this airborne spell's half-length fast step has begun. It
			// also blocks group steps in TryStartStep until landing clears it.
			if (!step.isTouchingDown)
			{
				step.elapsedTime = 0f;
				step.stepDuration = leg.animationTimeFastStep * 0.5f;
				Vector3 localOffset = Quaternion.Inverse(leg.footTransform.rotation) * (leg.GetFootPosition() - leg.GetRootPosition());
				step.startOffset = localOffset;
				step.stepTarget = target;
				step.isLifting = true;
				step.isTouchingDown = true;
			}
			else if (step.isLifting)
			{
				// While the fast step is still moving, only its target follows the pose; after the
				// step ends, the else branch below holds the foot on the pose directly.
				step.stepTarget = target;
			}
			else
			{
				leg.SetFootPosition(target);
				step.stepTarget = target;
			}
		}
		else
		{
			if (step.landingEffectPending)
			{
				_effectPlayer.PlayLandingEffect(leg, leg.GetFootPosition());
				step.landingEffectPending = false;
			}
			// Clearing isTouchingDown lets the next airborne spell start its own fast step.
			step.isTouchingDown = false;
		}
	}

	private static int CompareByX(CubeMechLeg first, CubeMechLeg second)
	{
		Vector3 position = first.GetRootPosition();
		return position.x.CompareTo(second.GetRootPosition().x);
	}
}
