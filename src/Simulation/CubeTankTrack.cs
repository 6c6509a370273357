/*
 * Drives a caterpillar track made of several wheel colliders registered through
 * IWheelColliderInfo. SetTorque smooths the requested torque and brake over recent calls and
 * applies them to every collider. SteerAboutPoint angles each wheel toward a turn point, and
 * UpdateFriction rebuilds friction curves from the ground under each wheel. CalculateRPM and
 * UpdateLoad refresh the cached readings returned by the Get methods, so those readings are only
 * as current as the last call to each. SetWheelColliderInfo and LevelUp both keep the maximum
 * track speed equal to the largest wheel radius times maxRPM.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// Handles the physics behind caterpillar track steering and movement.
    /// </summary>

    public sealed class CubeTankTrack : MonoBehaviour, IOverclockerLeveling, IDisableInMultiplayer, IWheelColliderInfo
    {
        public int Level = 1;
        public float maxTorque = 100f;
        public float motorizedBrakeTorque = 50f;
        public float acceleration = 1f;
        public float maxRPM = 100;
        public string audioEvent = "Use Engine Power";

        public float clutchTurnScalar;
        public int distanceToCentreLine = 1;
        public float turnRateStopped = 45f;
        public float turnRateFullSpeed = 30f;
        public float speedRatioForMaxTurn = 0.2f;
        public float speedRatioForClutchTurn = 0.4f;

        List<WheelColliderData> myWheelColliderData = new List<WheelColliderData>();

        public TankTrackFriction friction;

        public WheelCollider centerCollider;
        
        internal Transform trackTransform;

        internal CubeInput cubeInput;

        internal MachineSide machineSide;

        float maxWheelRadius;

        float forwardSlip;
        float totalRPM;
        float avgRPM;
        float avgScale;
        float angularVelocityAtMaxRPM;

        /// <summary>
        /// Reciprocal of maxTorque, set in Awake. It stays 1 when maxTorque is not positive, which
        /// avoids dividing by zero.
        /// </summary>
        float torqueToScale = 1;

        float loadScale;

        internal float GetLoad()
        {
            return loadScale;
        }

        /// <summary>
        /// Signed mean rpm, set by CalculateRPM.
        /// </summary>
        internal float GetAverageRpm()
        {
            return totalRPM;
        }

        /// <summary>
        /// Mean of absolute rpm, set by CalculateRPM.
        /// </summary>
        internal float GetAverageAbsRpm()
        {
            return forwardSlip;
        }

        /// <summary>
        /// Mean absolute rpm divided by maxRPM, clamped to 0 to 1.
        /// </summary>
        internal float GetRpmRatio()
        {
            return avgRPM;
        }

        /// <summary>
        /// The fastest single wheel's absolute rpm divided by maxRPM, clamped to 0 to 1.
        /// </summary>
        internal float GetPeakRpmRatio()
        {
            return avgScale;
        }

        /// <summary>
        /// Largest registered wheel radius times maxRPM, and 0 until a wheel is registered.
        /// </summary>
        internal float GetMaxTrackSpeed()
        {
            return angularVelocityAtMaxRPM;
        }

        float defaultMaxRPM;

        /// <summary>
        /// Sliding windows of up to eight recent values. SetTorque smooths torque through
        /// leftFilter and brake through rightFilter.
        /// </summary>
        Queue<float> leftFilter = new Queue<float>();
        Queue<float> rightFilter = new Queue<float>();

        /// <summary>
        /// Reused output buffer for GetGroundHit, refilled for each wheel.
        /// </summary>
        WheelHit hit = new WheelHit();

        public void UpdateLoad()
        {
            if (centerCollider != null)
            {
                // Load is the centre collider's torque as a fraction of maxTorque, so -50 with
                // maxTorque 100 gives 0.5. Without a centre collider the previous value stays.
                loadScale = Mathf.Abs(centerCollider.motorTorque) * torqueToScale;
            }
        }

        public void UpdateFriction(float multiplier)
        {
            for (int i = 0; i < myWheelColliderData.Count; i++)
            {
                UpdateWheelFriction(myWheelColliderData[i].wheelCollider, multiplier);
            }
        }
        
        private void UpdateWheelFriction(WheelCollider wheelCollider, float multiplier)
        {
            if (wheelCollider != null && wheelCollider.GetGroundHit(out hit) && hit.collider != null)
            {
                // Fallback roughness used when the ground collider has no physics material.
                float roughness = 0.5f;
                if (hit.collider.sharedMaterial != null)
                {
                    roughness = hit.collider.sharedMaterial.dynamicFriction;
                }

                // Receives the ground normal before both curves are fetched from the same friction
                // object.
                friction.CalculateSlopeScalar(hit.normal);

                wheelCollider.forwardFriction = friction.GetForwardWheelFrictionCurve(roughness, multiplier);
                wheelCollider.sidewaysFriction = friction.GetSidewaysWheelFrictionCurve(roughness, multiplier);
            }
        }

        public void SetTorque (float torque, float brake, float clutch, Rigidbody rigidbody)
        {
            // Because of the averaging, a change in input reaches full strength only after eight
            // calls. For example, seven calls at 100 followed by one at 0 give 87.5.
            FilterTorqueAndBrake(ref torque, leftFilter);
            FilterTorqueAndBrake(ref brake, rightFilter);

            for (int i = 0; i < myWheelColliderData.Count; i++)
            {
                var cachedWheelCollider = myWheelColliderData[i].wheelCollider;
                if (cachedWheelCollider != null)
                {
                    cachedWheelCollider.motorTorque = torque;
                    cachedWheelCollider.brakeTorque = brake;
                }
            }
        }

        void FilterTorqueAndBrake (ref float target, Queue<float> filter)
        {
            filter.Enqueue(target);

            // Keeps only the latest eight samples. The queue always holds the value just added, so
            // the division below never divides by zero.
            while (filter.Count > 8)
            {
                filter.Dequeue();
            }

            target = 0;

            foreach (float current in filter)
            {
                target += current;
            }

            target = target / filter.Count;
        }

        public void CalculateRPM()
        {
            totalRPM = 0;
            forwardSlip = 0;
            avgScale = 0;

            for (int i = 0; i < myWheelColliderData.Count; i++)
            {
                var cachedWheelCollider = myWheelColliderData[i].wheelCollider;

                if (cachedWheelCollider != null)
                {
                    float current = cachedWheelCollider.rpm;
                    float currentAbs = Mathf.Abs(current);

                    totalRPM += current;
                    forwardSlip += currentAbs;
                    avgScale = Mathf.Max(currentAbs, avgScale);
                }
            }

            // Dividing by the registered count, at least 1, turns the sums into means and leaves
            // every reading at 0 when no wheels are registered.
            totalRPM /= Mathf.Max(1, myWheelColliderData.Count);
            forwardSlip /= Mathf.Max(1, myWheelColliderData.Count);
            // Example: wheels at 50 and -30 rpm with maxRPM 100 give a signed mean of 10, an
            // absolute mean of 40, a ratio of 0.4 and a peak ratio of 0.5.
            avgRPM = Mathf.Clamp01(forwardSlip / maxRPM);
            avgScale = Mathf.Clamp01(avgScale / maxRPM);
        }

        public void SteerAboutPoint(float intendedTurn, Rigidbody rigidbody, float clutch, float speed, float multiplier)
        {
            float speedRatio = GetSpeedRatio(speed, multiplier);

            for (int i = 0; i < myWheelColliderData.Count; i++)
            {
                var wheelCollider = myWheelColliderData[i].wheelCollider;

                if (wheelCollider != null)
                {
                    Transform trans = wheelCollider.transform;

                    // The wheel's position relative to the centre of mass, rotated into the body's
                    // local axes.
                    Vector3 relPos = Quaternion.Inverse(rigidbody.rotation) * (trans.position - rigidbody.worldCenterOfMass);
                    // intendedTurn is the local x coordinate of the turn point, and deltaX is the
                    // wheel's sideways distance to it.
                    float deltaX = intendedTurn - relPos.x;

                    //stop turning if the steering track has reached the turn point
                    if (clutch != 0.0f && Mathf.Sign(intendedTurn) != Mathf.Sign(deltaX))
                    {
                        // A zero deltaX makes the angle below 0, so with the clutch engaged a
                        // wheel that has passed the turn point points straight.
                        deltaX = 0.0f;
                    }

                    float deltaZ = relPos.z;

                    float angle;

                    if (Mathf.Abs(deltaX) > 0.01f)
                    {
                        // The angle whose tangent is the forward offset over the sideways offset,
                        // so a turn point 2 to the side of a wheel 2 ahead gives 45 degrees.
                        // Sideways offsets under 0.01 give 0 instead of a huge or undefined angle.
                        angle = Mathf.Atan(deltaZ / deltaX);
                    }
                    else
                    {
                        angle = 0;
                    }

                    float dTurn = angle * Mathf.Rad2Deg;

                    if (clutch != 0.0f && speedRatio < speedRatioForMaxTurn)
                    {
                        // With the clutch engaged at low speed the angle scales linearly with
                        // speed, so a speed ratio of 0.1 against 0.2 halves 45 degrees to 22.5.
                        dTurn *= speedRatio / speedRatioForMaxTurn;
                    }

                    wheelCollider.steerAngle = SetSteerAngle(trans, dTurn, multiplier);
                }
            }
        }

        public float GetSpeedRatio (float localVelocityZ, float multiplier)
        {
            float ratio = 1f;

            // With no registered wheels the ratio stays 1.
            if (angularVelocityAtMaxRPM > 0f)
            {
                float max = angularVelocityAtMaxRPM * multiplier;
                ratio = Mathf.Abs(localVelocityZ) / max;
            }

            return ratio;
        }

        public void ReduceSteering(float multiplier)
        {
            for (int i = 0; i < myWheelColliderData.Count; i++)
            {
                var wheelCollider = myWheelColliderData[i].wheelCollider;
                if (wheelCollider != null)
                {
                    wheelCollider.steerAngle = SetSteerAngle(wheelCollider.transform, 0.0f, multiplier);
                }
            }
        }

        float SetSteerAngle(Transform transform, float angle, float multiplier)
        {
            float change = 1800.0f * multiplier;
            // Limits each change to 1800 times the multiplier degrees from the last stored angle
            // for this wheel, then stores the result. The wheel's transform must have been
            // registered in SetWheelColliderInfo, because the dictionary lookup throws for an
            // unknown key.
            float wheelAngle = Mathf.Clamp(angle, defaultSteerAngle[transform] - change, defaultSteerAngle[transform] + change);
            defaultSteerAngle[transform] = wheelAngle;
            return wheelAngle;
        }

        Dictionary<Transform, float> defaultSteerAngle = new Dictionary<Transform, float>();

        public void DrawDebug()
        {
        }

        void IWheelColliderInfo.SetWheelColliderInfo(WheelColliderData wheelColliderData)
        {
            // Starts this wheel's stored steer angle at 0, so SetSteerAngle has a previous value
            // to clamp against.
            defaultSteerAngle[wheelColliderData.wheelObj] = 0.0f;
            myWheelColliderData.Add(wheelColliderData);
            maxWheelRadius = Mathf.Max(maxWheelRadius, wheelColliderData.radius);
            // Recomputed on every registration, so it follows the largest radius seen so far.
            angularVelocityAtMaxRPM = maxWheelRadius * maxRPM;
        }

        void IWheelColliderInfo.WheelColliderActivated()
        {
            // One spring value shared by every registered collider.
            var suspension = new JointSpring();
            suspension.spring = 35000;
            suspension.damper = 4500;
            suspension.targetPosition = 0.6666f;

            for (int i = 0; i < myWheelColliderData.Count; i++)
            {
                var wheelCollider = myWheelColliderData[i].wheelCollider;

                if (wheelCollider != null)
                {
                    wheelCollider.suspensionSpring = suspension;
                }
            }
        }

        public void LevelUp(OverclockerLevelData data)
        {
            // Scales from the maxRPM captured in Awake, so repeated level-ups do not compound.
            maxRPM = defaultMaxRPM * data.caterpillarTrackTopSpeed;
            angularVelocityAtMaxRPM = maxWheelRadius * maxRPM;
        }

        public enum MachineSide
        {
            center,
            right,
            left
        }

        void OnValidate()
        {
            // Runs in the editor and keeps clutchTurnScalar within -1 to 1 and maxRPM positive,
            // because maxRPM is a divisor in CalculateRPM.
            clutchTurnScalar = Mathf.Clamp(clutchTurnScalar, -1f, 1f);

            if (maxRPM <= 0)
            {
                maxRPM = 1f;
            }
        }

        void Awake()
        {
            trackTransform = transform;

            // Captured before any LevelUp, so it stays the base for scaling.
            defaultMaxRPM = maxRPM;
            // Adds a CubeInput component to this object and keeps a reference to it.
            cubeInput = gameObject.AddComponent<CubeInput>();

            if (maxTorque > 0)
            {
                torqueToScale = 1f / maxTorque;
            }
        }
    }
}
