/*
 * Drives skis on a remotely controlled machine without applying forces: only the visible steering
 * angles and the audio. InitialiseMachineSkis maps each CubeSki to the SkiGraphics on the same
 * GameObject, registers with the ticker and creates the audio manager. Tick looks up the machine's
 * control lazily and then steers the graphics angles. It uses the same rate, clamp and centring as
 * SkiManager, without reversing the rear skis. PhysicsTick only forwards to audio.
 */
using UnityEngine;
using System.Collections.Generic;
using Svelto.Ticker;

namespace Simulation
{
    public class SkiRemoteManager: IPhysicallyTickable, ITickable
    {
        public SkiRemoteManager()
        {

        }

        public void InitialiseMachineSkis(Rigidbody machineRb, ITicker ticker)
        {
            CubeSki[] skis = machineRb.GetComponentsInChildren<CubeSki>();
            if (skis.Length == 0)
                return;

            _machineRb = machineRb;

            _machineRoot = _machineRb.gameObject;

            for (int i = 0; i < skis.Length; ++i)
            {
                CubeSki key = skis[i];
                SkiGraphics val = key.GetComponent<SkiGraphics>();
                // Indexer assignment, so a repeated ski overwrites its entry instead of throwing.
                _skis[key] = val;  
            }

            // Registration happens only after skis are found and just before the audio manager is
            // created. PhysicsTick relies on that manager without a null check.
            ticker.Add(this);
            _skiAudioManager = new SkiAudioManager(_machineRb, skis);
        }

        public void Tick(float dt)
        {
            if (_machineRb == null)
                return;

            // The control is searched for every tick until one is found. Steering is skipped until
            // then.
            if (_machineControl == null)
                AttemptToFindParentController();

            if (_machineControl == null)
                return;

            HandleSkiSteering(dt);
        }

        public void PhysicsTick(float dt)
        {
            _skiAudioManager.FixedUpdate(dt);
        }

        void HandleSkiSteering(float dt)
        {
            // Only the sign of the axis matters. Both false, at zero, means centring.
            bool steerRight = _machineControl.horizontalAxis > 0f;
            bool steerLeft = _machineControl.horizontalAxis < 0f;

            if (steerRight != steerLeft)
            {
                float steerDirection = 0f;
                if (steerRight)
                    steerDirection = 1f;
                else if (steerLeft)
                    steerDirection = -1f;
                
                steerDirection *= dt;

                foreach(var kvp in _skis)
                {
                    CubeSki ski = kvp.Key;
                    SkiGraphics skiGfx = kvp.Value;

                    if (ski.gameObject.activeSelf)
                    {
                        float steer = skiGfx.steerAngle;
                        float maxAngle = ski.maxSteerAngle;
                        float deltaSteer = steerDirection * ski.steerDegreesPerSec;
                        // Writes the angle that SkiGraphics displays when its isRemotePlayer flag
                        // is set.
                        skiGfx.steerAngle = Mathf.Clamp(steer + deltaSteer, -maxAngle, maxAngle);
                    }
                }
            }
            else
            {
                foreach(var kvp in _skis)
                {
                    CubeSki ski = kvp.Key;
                    SkiGraphics skiGfx = kvp.Value;
                    
                    if (ski.gameObject.activeSelf)
                    {
                        float steerAngle = skiGfx.steerAngle;

                        float steerAmount = dt * ski.steerDegreesPerSec;
                        // Centring snaps to zero when within one step, so the angle never
                        // overshoots.
                        if (Mathf.Abs(steerAngle) > steerAmount)
                            skiGfx.steerAngle = steerAngle - steerAmount * Mathf.Sign(steerAngle);
                        else
                            skiGfx.steerAngle = 0;
                    }
                }
            }
        }

        void AttemptToFindParentController() 
        {
            // Takes the first MonoBehaviour on the machine root that implements IMachineControl.
            var components = _machineRoot.GetComponents<MonoBehaviour>();
            foreach(var component in components)
            {
                if (component is IMachineControl)
                {
                    _machineControl = component as IMachineControl;
                    break;
                }
            }
        }

        SkiAudioManager _skiAudioManager;
        IMachineControl _machineControl;
        GameObject _machineRoot;
        Rigidbody _machineRb;

        Dictionary<CubeSki, SkiGraphics> _skis = new Dictionary<CubeSki, SkiGraphics>();
    }
}
