/*
 * Pulls a vector toward a goal on each call to Damp, capping its length or rate of change, and
 * runs the arrival callbacks when the goal is near zero and the remaining motion is small. The
 * damping factor comes from the constructor's timing arguments and also scales the slide vector.
 * That vector lies at right angles to a reference up direction set beforehand.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
#pragma warning disable 0414
#pragma warning disable 1591
internal sealed class VelocityDamper
{
    private float dampingFactor;

    private float deltaMovementMaxSpeed;

    private float curSlope;

    private Vector3 referenceUp;

    /// <summary>
    /// Starts as an empty delegate, so Damp can invoke it without a null check even with no
    /// subscribers.
    /// </summary>
    private Action arrivedCallback = delegate
    {
    };

    public VelocityDamper(float allowableDeltaMagnitude, float speedInWorldUnitsPerSec, float totalSeconds)
    {
        deltaMovementMaxSpeed = allowableDeltaMagnitude;
        // Example: totalSeconds 1 and speed 1 give (1 - 0.01) / 1 * pi / 2, about 1.555.
        dampingFactor = (1f - Mathf.Pow(0.01f, totalSeconds / speedInWorldUnitsPerSec)) / totalSeconds * Mathf.PI * 0.5f;
        // curSlope is the rate cap used by Damp, and SetMaxSpeed recomputes it so it stays in step
        // with the max.
        curSlope = deltaMovementMaxSpeed * dampingFactor;
    }

    /// <summary>
    /// Synchronized locks the instance, so concurrent add and remove calls on the callback chain
    /// are serialized.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddArrivedCallback(Action callback)
    {
        arrivedCallback += callback;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveArrivedCallback(Action callback)
    {
        arrivedCallback -= callback;
    }

    public float GetMaxSpeed()
    {
        return deltaMovementMaxSpeed;
    }

    public void SetMaxSpeed(float allowableDeltaMagnitude)
    {
        deltaMovementMaxSpeed = allowableDeltaMagnitude;
        curSlope = deltaMovementMaxSpeed * dampingFactor;
    }

    public void SetReferenceUp(Vector3 up)
    {
        referenceUp = up;
    }

    public Vector3 Damp(Vector3 curPosition, Vector3 goalPosition, float deltaTime)
    {
        // When the current vector is longer than the goal, it is clamped to the max length and its
        // offset from the goal is scaled by dampingFactor * deltaTime. Example: goal 0, current 1
        // along x, factor 1.5 and dt 0.1 give 0.15.
        if (curPosition.sqrMagnitude > goalPosition.sqrMagnitude)
        {
            if (curPosition.sqrMagnitude > deltaMovementMaxSpeed * deltaMovementMaxSpeed)
            {
                curPosition.Normalize();
                curPosition *= deltaMovementMaxSpeed;
            }
            Vector3 result = (goalPosition - curPosition) * -dampingFactor;
            curPosition = result * deltaTime + goalPosition;
        }
        else
        {
            // Otherwise the implied rate (current - goal) / deltaTime is capped at curSlope, and
            // below the cap the current vector is returned unchanged; a deltaTime of 0 gives an
            // infinite or NaN rate.
            Vector3 lhs = (curPosition - goalPosition) / deltaTime;
            if (lhs.sqrMagnitude > curSlope*curSlope)
            {
                lhs.Normalize();
                lhs *= curSlope;
                curPosition = goalPosition + lhs * deltaTime;
            }
        }
        // Arrival is checked only when the goal lies within 1% of the max length, and every
        // callback runs on each call that passes, not just once.
        if (goalPosition.sqrMagnitude < deltaMovementMaxSpeed * 0.01f * deltaMovementMaxSpeed * 0.01f)
        {
            if ((curPosition - goalPosition).sqrMagnitude / (deltaTime * deltaTime) < 0.031091202f)
            {
                arrivedCallback();
            }
        }
        return curPosition;
    }

    /// <summary>
    /// The cross product is at right angles to both up and the target. Only when the target points
    /// against up (negative dot) is it normalised, or replaced by goalPosition when too short; the
    /// result is then scaled by -dampingFactor.
    /// </summary>
    public Vector3 ComputeSlideVelocity(Vector3 localTargetPosition, Vector3 goalPosition)
    {
        Vector3 rhs = Vector3.Cross(referenceUp, localTargetPosition);
        if (Vector3.Dot(referenceUp, localTargetPosition) < 0f)
        {
            if (rhs.sqrMagnitude > 0.00030458646f)
            {
                rhs.Normalize();
            }
            else
            {
                rhs = goalPosition;
            }
        }
        return rhs * -dampingFactor;
    }
}
