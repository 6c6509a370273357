/*
 * Runs the ski physics for a locally controlled machine. InitialiseMachineSkis gathers the CubeSki
 * children, flags those behind the centre of mass, registers with the ticker and creates the audio
 * manager. Tick samples horizontal input into two flags, which stay frozen at false between
 * AlignmentRectifierStarted and AlignmentRectifierEnded. Each PhysicsTick prunes destroyed skis,
 * then runs grounding, steering, drag, ski friction and turning, power and audio, in that order.
 * The grounded flags set first are read by every later step.
 */
using UnityEngine;
using System.Collections.Generic;
using Svelto.Ticker;

namespace Simulation
{
    public class SkiManager : IPhysicsTickable, Svelto.ES.Legacy.IComponent, Svelto.Ticker.IPhysicallyTickable, Svelto.Ticker.ITickable
    {
        public SkiManager()
        {
        }

        public void InitialiseMachineSkis(Rigidbody machineRb, IMachineControl machineControl, ITicker ticker)
        {
            // With no skis the method returns before registering, so the manager never ticks and
            // PhysicsTick would stay inert.
            CubeSki[] skis = machineRb.GetComponentsInChildren<CubeSki>();
            if (skis.Length == 0)
                return;

            // The list accumulates across calls, while the rigidbody, control and transform are
            // overwritten.
            _skis.AddRange(skis);
            _machineControl = machineControl;
            _machineRb = machineRb;
            _thisT = machineRb.GetComponent<Transform>();
            for (int i = 0; i < skis.Length; i++)
            {
                // The skis behind the centre of mass are activated: they steer opposite to the input, as the rear end
                // of a vehicle steered at both ends.
                skis[i].SetActivated(_thisT.InverseTransformPoint(skis[i].CachedTransform.position).z < machineRb.centerOfMass.z);
            }
            ticker.Add(this);
            _skiAudioManager = new SkiAudioManager(_machineRb, skis);
        }

        public void AlignmentRectifierStarted()
        {
            // Clearing both flags sends HandleSkiSteering into its centring branch while the
            // rectifier runs, since Tick no longer updates them.
            _doSkiSteering = false;
            _inputtingSteerRight = false;
            _inputtingSteerLeft = false;
        }

        public void AlignmentRectifierEnded()
        {
            _doSkiSteering = true;
        }

        public void Tick(float dt)
        {
			if (_doSkiSteering)
			{
				// Only the sign of the axis matters; its magnitude is ignored.
				_inputtingSteerRight = _machineControl.horizontalAxis > 0f;
				_inputtingSteerLeft = _machineControl.horizontalAxis < 0f;
			}
        }

        public void PhysicsTick(float dt)
        {
            if (_machineRb == null)
                return;

            // Unity objects compare equal to null once destroyed, so destroyed skis drop out here
            // before any step touches them.
            _skis.RemoveAll((field) => field == null);

            HandleGrounded();
            HandleSkiSteering(dt);
            HandleSkiForces();
            HandleSkiSpinning();
            HandleSkiPower();

            _skiAudioManager.FixedUpdate(dt);
        }

        void HandleGrounded()
        {
            for (int i = 0; i < _skis.Count; i++)
            {
                CubeSki ski = _skis[i];
                // A ski is grounded only if its GameObject is active and a 0.4-unit ray along the
                // machine's down axis hits the alignment layer. Grounded skis are therefore always
                // active.
                ski.GetSkiState().isGrounded = ski.gameObject.activeSelf && Physics.Raycast(ski.CachedTransform.position, -_thisT.up, 0.4f, PhysicsLayers.kAlignment);
            }
        }

        void HandleSkiSteering(float dt)
        {
            // Exactly one direction held means steer. Both or neither means return toward centre.
            if (_inputtingSteerRight != _inputtingSteerLeft)
            {
                float steerDirection = 0f;
                if (_inputtingSteerRight)
                {
                    steerDirection = 1f;
                }
                else if (_inputtingSteerLeft)
                {
                    steerDirection = -1f;
                }
                // The per-step change is direction × dt × rate, e.g. 90°/s at dt 0.02 gives 1.8°,
                // clamped to ±maxSteerAngle.
                steerDirection *= dt;
                for (int i = 0; i < _skis.Count; i++)
                {
                    CubeSki ski = _skis[i];
                    if (ski.gameObject.activeSelf)
                    {
                        var steer = ski.GetSkiState().steerAngle;
                        var maxAngle = ski.maxSteerAngle;
                        var deltaSteer = steerDirection * ski.steerDegreesPerSec;

                        if (ski.IsActivated())
                        {
                            // Skis flagged at initialisation as behind the centre of mass turn the
                            // opposite way.
                            deltaSteer *= -1f;
                        }

                        ski.GetSkiState().SetSteerAngle(Mathf.Clamp(steer + deltaSteer, -maxAngle, maxAngle));
                    }
                }
            }
            else
            {
                for (int i = 0; i < _skis.Count; i++)
                {
                    CubeSki ski = _skis[i];
                    if (ski.gameObject.activeSelf)
                    {
                        float steerAngle = ski.GetSkiState().steerAngle;

                        // Centring moves toward zero at the same rate and snaps to zero when
                        // within one step, e.g. 1° with a 1.8° step becomes 0, so it cannot
                        // overshoot.
                        float steerAmount = dt * ski.steerDegreesPerSec;
                        if (Mathf.Abs(steerAngle) > steerAmount)
                            ski.GetSkiState().SetSteerAngle(steerAngle - steerAmount * Mathf.Sign(steerAngle));
                        else
                            ski.GetSkiState().SetSteerAngle(0f);
                    }
                }
            }
        }

        void HandleSkiSpinning()
        {
            int skisActive = 0;
            for (int i = 0; i < _skis.Count; i++)
            {
                if (_skis[i].gameObject.activeSelf)
                    skisActive++;
            }

            // Returns with no active skis, which also keeps the per-ski mass division from being
            // by zero.
            if (skisActive == 0)
                return;

            Vector3 velocity = _machineRb.velocity;

            // Velocity is normalised only above 1 unit/s. Slower velocities keep their length, so
            // the friction below fades with speed.
            if (velocity.sqrMagnitude > 1f)
                velocity.Normalize();

            Vector3 velocityBase = _thisT.forward;

            // The machine's mass is shared evenly among active skis and used as each ski's share
            // in the friction force.
            float avarageMass = _machineRb.mass / skisActive;
            // Squared speed clamped to 1, so turning torque ramps in below 1 unit/s and stays
            // constant above it.
            float speedMagnitude = Mathf.Clamp01(_machineRb.velocity.sqrMagnitude);

            for (int i = 0; i < _skis.Count; i++)
            {
                CubeSki ski = _skis[i];

                if (ski.GetSkiState().isGrounded)
                {
                    Vector3 skiPos = ski.CachedTransform.position;

                    // Blend weight between the light and heavy profiles, e.g. light 100, heavy
                    // 300, mass 200 gives 0.5.
                    float norm = Mathf.Clamp01((_machineRb.mass - ski.lightMass) / (ski.heavyMass - ski.lightMass));

                    Quaternion rotation = Quaternion.Euler(Vector3.up * ski.GetSkiState().steerAngle);
                    // The ski's direction is the machine forward rotated by the steer angle about
                    // the world up axis.
                    Vector3 skiNormal = rotation * velocityBase;

                    float forwardComponentAmount = Vector3.Dot(velocity, skiNormal);

                    if (Mathf.Abs(forwardComponentAmount) > 0.001f)
                    {
                        // Friction is the velocity component along the ski times the blended
                        // forward friction per mass.
                        float speedAsMagnitudeAndSlidingAmount = forwardComponentAmount * ((1f - norm) * ski.lightForces.forwardFrictionPerMass + norm * ski.heavyForces.forwardFrictionPerMass);
                        Vector3 skiForce = skiNormal * speedAsMagnitudeAndSlidingAmount * avarageMass;
                        // Pushes against motion along the ski at the ski's position, so an
                        // off-centre ski also adds torque.
                        _machineRb.AddForceAtPosition(-skiForce, skiPos);
                        Debug.DrawRay(skiPos, -skiForce * 0.01f, Color.magenta);
                    }

                    if (ski.GetSkiState().steerAngle != 0f)
                    {
                        // Steer in radians × speed factor × distance to the centre of mass, e.g.
                        // 10° at full factor and 2 units is about 0.35. It is applied as an
                        // angular acceleration about the machine's up axis, so it ignores mass.
                        float turnSpeed = ski.GetSkiState().steerAngle * Mathf.Deg2Rad * speedMagnitude * Vector3.Distance(skiPos, _machineRb.worldCenterOfMass);
                        _machineRb.AddTorque(_machineRb.transform.up * turnSpeed, ForceMode.Acceleration);
                        Debug.DrawRay(skiPos, Vector3.up * turnSpeed * 0.01f, Color.cyan);
                    }
                }
            }
        }

        void HandleSkiForces()
        {
            for (int i = 0; i < _skis.Count; i++)
            {
                CubeSki ski = _skis[i];

                if (ski.GetSkiState().isGrounded)
                {
                    float intended;
                    float full;
                    float stopped;
                    // These defaults are overwritten in every branch below.
                    float intendedSpeed = 8f;
                    float fullSpeed = 10f;

                    // At or below lightMass only light values are used, and at or above heavyMass
                    // only heavy values. Between them every value is interpolated linearly by
                    // mass.
                    if (_machineRb.mass <= ski.lightMass)
                    {
                        stopped = ski.lightForces.stopped.drag;
                        intended = ski.lightForces.intended.drag;
                        full = ski.lightForces.full.drag;
                        intendedSpeed = ski.lightForces.intendedSpeed;
                        fullSpeed = ski.lightForces.fullSpeed;
                    }
                    else if (_machineRb.mass >= ski.heavyMass)
                    {
                        stopped = ski.heavyForces.stopped.drag;
                        intended = ski.heavyForces.intended.drag;
                        full = ski.heavyForces.full.drag;
                        intendedSpeed = ski.heavyForces.intendedSpeed;
                        fullSpeed = ski.heavyForces.fullSpeed;
                    }
                    else
                    {
                        float normalizedMass = (_machineRb.mass - ski.lightMass) / (ski.heavyMass - ski.lightMass);

                        stopped = ski.lightForces.stopped.drag + normalizedMass * (ski.heavyForces.stopped.drag - ski.lightForces.stopped.drag);
                        intended = ski.lightForces.intended.drag + normalizedMass * (ski.heavyForces.intended.drag - ski.lightForces.intended.drag);
                        full = ski.lightForces.full.drag + normalizedMass * (ski.heavyForces.full.drag - ski.lightForces.full.drag);
                        intendedSpeed = ski.lightForces.intendedSpeed + normalizedMass * (ski.heavyForces.intendedSpeed - ski.lightForces.intendedSpeed);
                        fullSpeed = ski.lightForces.fullSpeed + normalizedMass * (ski.heavyForces.fullSpeed - ski.lightForces.fullSpeed);
                    }

                    // Speed is the absolute component of velocity along the machine's forward
                    // axis.
                    float speed = Mathf.Abs(Vector3.Dot(_thisT.forward, _machineRb.velocity));

                    float resist = 0f;
                    // Drag is piecewise linear: stopped at 0, intended at intendedSpeed, full at
                    // fullSpeed and above. For example, with 8 and 10, a speed of 9 gives the
                    // midpoint of intended and full.
                    if (speed >= fullSpeed)
                    {
                        resist = full;
                    }
                    else if (speed >= intendedSpeed)
                    {
                        float norm = (speed - intendedSpeed) / (fullSpeed - intendedSpeed);
                        resist = intended + norm * (full - intended);
                    }
                    else
                    {
                        float norm = speed / intendedSpeed;
                        resist = stopped + norm * (intended - stopped);
                    }

                    // Unity's normalized returns a zero vector for a near-zero velocity, so a
                    // stationary machine gets no drag.
                    Vector3 resistNormal = -_machineRb.velocity.normalized;
                    // The force is applied once per grounded ski at the centre of mass, so total
                    // drag scales with the number of grounded skis.
                    _machineRb.AddForce(resistNormal * resist);

                    Debug.DrawRay(ski.transform.position, resistNormal * resist * 0.01f, Color.blue);
                }
            }
        }

        void HandleSkiPower()
        {
            for (int i = 0; i < _skis.Count; i++)
            {
                CubeSki ski = _skis[i];
                // Forward input is handed to each grounded ski's state only when the axis is
                // non-zero.
                if (ski.GetSkiState().isGrounded && _machineControl.forwardAxis != 0f)
                {
                    ski.GetSkiState().ApplyForwardInput(_machineControl.forwardAxis);
                }
            }
        }

        SkiAudioManager _skiAudioManager;
        IMachineControl _machineControl;
        Rigidbody _machineRb;
        Transform _thisT;

        List<CubeSki> _skis = new List<CubeSki>();

        bool _inputtingSteerLeft = false;
        bool _inputtingSteerRight = false;
        /// <summary>
        /// Steering input is read until an alignment rectifier starts.
        /// </summary>
        bool _doSkiSteering = true;
    }
}
