using System.Collections.Generic;
using Simulation;
using Svelto.DataStructures;
using UnityEngine;

/// <summary>
/// Steps mech legs in groups: legs are split into rows by z, groups are dealt across rows in
/// alternating directions, and one group steps per interval.
/// </summary>
internal sealed class CubeMechGaitController
{
	private MechLegSoundPlayer _soundPlayer;
	private LegEffectPlayer _effectPlayer;
	private float _stepTimer;
	private int _currentStepGroup;
	private int _maxStepGroup;
	private float _maxStepInterval = 0.5f;
	private float _stepInterval = 0.3f;
	private FasterList<CubeMechLeg> _legs = new FasterList<CubeMechLeg>();

	public CubeMechGaitController(GameObject root)
	{
		_soundPlayer = new MechLegSoundPlayer(root);
		_effectPlayer = new LegEffectPlayer();
	}

	public void AddLeg(CubeMechLeg leg)
	{
		_legs.Add(leg);
		// Starts the leg at aovg with fri set, then rebuilds every group since a new leg can shift
		// the rows.
		leg.aovr(leg.aovg());
		leg.aovi().fri = true;
		leg.aovi().fsf(false);
		AssignStepGroups();
	}

	public void RemoveLeg(CubeMechLeg leg)
	{
		StopSkidding(leg);
		_legs.Remove(leg);
		// With no legs left the footstep sounds are stopped so none keep looping.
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
		// Groups run 0..1, so two groups alternate unless this maximum is raised.
		_maxStepGroup = 1;
	}

	/// <summary>
	/// Assumes _legs is ordered so that legs with the same z sit next to each other; a row is one
	/// such run.
	/// </summary>
	private void AssignStepGroups()
	{
		int stepGroup = 0;
		bool forward = true;
		bool previousRowSingle = false;
		ResetMaxStepGroup();
		// Example: rows of 2, 2 and 1 legs get groups 0,1 then 1,0 (reversed) then 0, giving a
		// diagonal alternating gait.
		for (int i = 0; i < _legs.Count; i++)
		{
			List<CubeMechLeg> row = GetRowStartingAt(i);
			stepGroup = AssignRow(row, stepGroup, forward);
			// Direction flips after each multi-leg row, or after a second single-leg row in a row,
			// so lone legs pair up before reversing.
			if (previousRowSingle || row.Count > 1)
			{
				forward = !forward;
				previousRowSingle = false;
			}
			else
			{
				previousRowSingle = true;
			}
			// Skips the rest of the row; the loop's i++ then lands on the first leg of the next
			// row.
			i += row.Count - 1;
		}
	}

	/// <summary>
	/// Returns the next group to use so the cycle carries on into the next row instead of
	/// restarting at 0.
	/// </summary>
	private int AssignRow(List<CubeMechLeg> row, int stepGroup, bool forward)
	{
		if (forward)
		{
			for (int i = 0; i < row.Count; i++)
			{
				row[i].aovk().fni = stepGroup;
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
				row[i].aovk().fni = stepGroup;
				if (++stepGroup > _maxStepGroup)
				{
					stepGroup = 0;
				}
			}
		}
		return stepGroup;
	}

	private List<CubeMechLeg> GetRowStartingAt(int start)
	{
		float rowZ = _legs[start].aoup().z;
		List<CubeMechLeg> row = new List<CubeMechLeg>();
		for (int i = start; i < _legs.Count; i++)
		{
			CubeMechLeg leg = _legs[i];
			Vector3 position = leg.aoup();
			// Legs within 0.001 in z count as one row, which absorbs float noise in their
			// positions.
			if (Mathf.Abs(position.z - rowZ) < 0.001f)
			{
				row.Add(leg);
			}
			else
			{
				break;
			}
		}
		// Sorted by x so "forward" and "reverse" mean left-to-right and right-to-left.
		row.Sort(CompareByX);
		return row;
	}

	public void Tick(float deltaTime)
	{
		UpdateStepTiming(deltaTime);
		_soundPlayer.UpdateFromLegs(_legs);
		for (int i = 0; i < _legs.Count; i++)
		{
			CubeMechLeg leg = _legs[i];
			// The first leg without aott ends the whole tick, so legs after it are not updated
			// this frame.
			if (leg.aott == null)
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
		// Each interval moves to the next group in a cycle; legs of that group are told to step.
		if (_stepTimer >= _stepInterval)
		{
			_stepTimer = 0f;
			if (++_currentStepGroup > _maxStepGroup)
			{
				_currentStepGroup = 0;
			}
			for (int i = 0; i < _legs.Count; i++)
			{
				LegStepState step = _legs[i].aovk();
				if (step.fni == _currentStepGroup)
				{
					step.fna = true;
				}
				else if (!step.fnb)
				{
					step.fna = false;
				}
			}
		}
	}

	private void UpdateStepInterval()
	{
		float maxSpeed = 0f;
		float minStride = float.MaxValue;
		for (int i = 0; i < _legs.Count; i++)
		{
			CubeMechLeg leg = _legs[i];
			maxSpeed = Mathf.Max(maxSpeed, leg.aovi().frf, leg.aovm().aesm());
			minStride = Mathf.Min(minStride, leg.validLegRadius * leg.percentageOfStrideLength);
		}
		// Interval is the shortest stride over the fastest speed, capped at 0.5 s: stride 0.6 at
		// speed 3 gives 0.2 s. Zero speed divides to infinity, so the cap applies.
		_stepInterval = Mathf.Min(minStride / maxSpeed, _maxStepInterval);
		if (_maxStepGroup == 2)
		{
			_stepInterval *= 0.6f;
		}
	}

	private void UpdateLeg(CubeMechLeg leg, float deltaTime)
	{
		// Legs with frt set skip all stepping.
		if (!leg.aovi().frt)
		{
			UpdateFootEnabled(leg);
			TryStartStep(leg);
			MoveFoot(leg, deltaTime);
			UpdateAirborne(leg, deltaTime);
			AlignFootToGround(leg);
		}
	}

	private void AlignFootToGround(CubeMechLeg leg)
	{
		LegState state = leg.aovi();
		if (!state.fri)
		{
			Vector3 legRight = leg.aovd();
			Vector3 legForward = leg.aouz();
			Vector3 groundNormal = state.frm;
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
		if (leg.aotr != leg.aovq())
		{
			leg.aotr = leg.aovq();
			leg.aovo().enabled = !leg.aovq();
		}
	}

	private void TryStartStep(CubeMechLeg leg)
	{
		LegState state = leg.aovi();
		LegStepState step = leg.aovk();
		if (!leg.aovq())
		{
			// Starts a step on its group's turn when not already airborne, or at any time when fse
			// and fsg are both true.
			if (step.fna && !step.fnd || state.fse() && state.fsg())
			{
				if (IsFarFromTarget(leg))
				{
					StartStep(leg);
				}
				else if (IsSlightlyOffTarget(leg))
				{
					step.fnc = true;
					StartStep(leg);
				}
			}
		}
	}

	private bool IsFarFromTarget(CubeMechLeg leg)
	{
		LegState state = leg.aovi();
		float distanceSquared = (state.frb - leg.aovs()).sqrMagnitude;
		// 0.36 is 0.6 squared, so this is a distance over 0.6 units.
		return distanceSquared > 0.36f && !state.fsg() && state.fse();
	}

	private bool IsSlightlyOffTarget(CubeMechLeg leg)
	{
		float distanceSquared = (leg.aovi().frb - leg.aovs()).sqrMagnitude;
		// 0.0225 is 0.15 squared, so this is a distance over 0.15 units.
		return distanceSquared > 0.0225f;
	}

	private void StartStep(CubeMechLeg leg)
	{
		LegStepState step = leg.aovk();
		// A step already running keeps its timing and start offset; only its target is updated.
		if (!step.fnb)
		{
			// The step lasts until the next group's turn, but never shorter than
			// animationTimeFastStep.
			step.fnn = Mathf.Max(_stepInterval - _stepTimer, leg.animationTimeFastStep);
			step.fnm = 0f;
			Vector3 localOffset = Quaternion.Inverse(leg.aott.rotation) * (leg.aovs() - leg.aoup());
			step.fnj = localOffset;
		}
		step.fnk = leg.aovi().frb;
		step.fnb = true;
	}

	private void MoveFoot(CubeMechLeg leg, float deltaTime)
	{
		LegState state = leg.aovi();
		// While frp and frq are both true, or frt is set, the foot snaps to its target with no
		// step animation.
		if (state.frp && state.frq || state.frt)
		{
			leg.aovr(state.frb);
			if (!state.frt)
			{
				_effectPlayer.PlaySkiddingEffect(leg, leg.aovs());
			}
		}
		else
		{
			if (!leg.legEffects.skiddingEffectHidden)
			{
				_effectPlayer.StopSkiddingEffect(leg);
			}
			LegStepState step = leg.aovk();
			if (step.fnb)
			{
				step.fnm += deltaTime;
				if (step.fnm < step.fnn)
				{
					// Finishes a frame early if the next frame would overshoot, so the foot lands
					// exactly on target.
					if (step.fnm + deltaTime > step.fnn)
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
				leg.aovr(step.fnk);
				leg.aovt(step.fno);
			}
		}
	}

	private void FinishStep(CubeMechLeg leg)
	{
		LegStepState step = leg.aovk();
		LegState state = leg.aovi();
		leg.aovr(step.fnk);
		step.fna = false;
		step.fnb = false;
		// fnc is cleared before the check below, so that check's !fnc test always passes.
		step.fnc = false;
		step.fnm = step.fnn;
		step.fno = -leg.aovd();
		state.fsh(false);
		// Effects and sounds play only on a real grounded footfall, not on jump or landing frames
		// or when frq is set.
		if (!step.fnf && !step.fne && state.fse() && !state.frq && !step.fnc)
		{
			_effectPlayer.PlayWalkingEffect(leg, leg.aovs());
			if (!state.frs)
			{
				_soundPlayer.PlayJumpSound(leg, _maxStepGroup, _legs.Count);
			}
			else
			{
				_soundPlayer.PlayLandSound(leg, _maxStepGroup, _legs.Count);
			}
			step.fnl = state.frf;
		}
	}

	private void AnimateStep(CubeMechLeg leg)
	{
		LegStepState step = leg.aovk();
		float progress = leg.footMovementCurve.Evaluate(step.fnp());
		Vector3 start = leg.aovs();
		Vector3 movement = (step.fnk - start) * progress;
		Vector3 lift = Vector3.zero;
		if (!step.fnc)
		{
			// Lift along aouv follows the height curve; sliding steps with fnc stay on the ground.
			lift = leg.aouv() * leg.animationHeight * leg.footHeightCurve.Evaluate(step.fnp());
		}
		else if (leg.aovi().fsg())
		{
			// A sliding step while fsg is true jumps straight to the target instead of easing.
			movement = step.fnk - start;
		}
		leg.aovr(start + movement + lift);
		leg.aovt(leg.transform.parent.forward);
	}

	private void UpdateAirborne(CubeMechLeg leg, float deltaTime)
	{
		LegStepState step = leg.aovk();
		if (step.fne)
		{
			_effectPlayer.PlayJumpEffect(leg, leg.aovs());
			step.fne = false;
		}
		// While not grounded the foot goes to a fixed pose, aovg or aovh depending on fri,
		// starting a fast half-length step once.
		if (!leg.aovq() && !leg.aovi().fse())
		{
			Vector3 target = Vector3.zero;
			if (leg.aovi().fri)
			{
				target = leg.aovg();
			}
			else
			{
				target = leg.aovh();
			}
			if (!step.fnd)
			{
				step.fnm = 0f;
				step.fnn = leg.animationTimeFastStep * 0.5f;
				Vector3 localOffset = Quaternion.Inverse(leg.aott.rotation) * (leg.aovs() - leg.aoup());
				step.fnj = localOffset;
				step.fnk = target;
				step.fnb = true;
				step.fnd = true;
			}
			else if (step.fnb)
			{
				step.fnk = target;
			}
			else
			{
				leg.aovr(target);
				step.fnk = target;
			}
		}
		else
		{
			if (step.fnf)
			{
				_effectPlayer.PlayLandingEffect(leg, leg.aovs());
				step.fnf = false;
			}
			// Clearing fnd lets the next airborne spell start its own fast step.
			step.fnd = false;
		}
	}

	private static int CompareByX(CubeMechLeg first, CubeMechLeg second)
	{
		Vector3 position = first.aoup();
		return position.x.CompareTo(second.aoup().x);
	}
}
