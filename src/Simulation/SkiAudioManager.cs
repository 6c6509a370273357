/*
 * Plays a looping skiing sound and a sliding sound for a machine. The constructor creates a child
 * GameObject at the rigidbody's centre of mass as the sound emitter and posts a play event to the
 * Fabric EventManager. FixedUpdate runs each physics step. It keeps a rolling average of forward
 * speed over the last 8 steps and passes that average, normalised, to the loop sound as a
 * parameter. It posts the sliding sound when any ski starts sliding sideways.
 */
using System.Collections.Generic;
using UnityEngine;
using Fabric;
using System.Linq;

namespace Simulation
{
    public class SkiAudioManager
    {
        public SkiAudioManager(Rigidbody rb, CubeSki[] cubeSkis)
        {
            // With no skis the fields stay unset, and FixedUpdate then returns at once because _rb
            // is null.
            if (cubeSkis.Length == 0)
                return;

            _skis = cubeSkis;

            _rb = rb;
            _thisT = rb.GetComponent<Transform>();
            _machineRootGO = rb.gameObject;

            _skiingGO = new GameObject(StringDecoder.GetString(28925848));
            var skiT = _skiingGO.GetComponent<Transform>();

            skiT.parent = _thisT;
            skiT.localPosition = rb.centerOfMass;

            EventManager.Instance.PostEvent(StringDecoder.GetString(28925865), EventAction.PlaySound, null, _skiingGO);
        }

        public void FixedUpdate(float dt)
        {
            if (_rb == null)
                return;

            bool moving = AnySkiAboveGround();

            // Speed is the absolute forward component of velocity. It counts as zero when no ski
            // is grounded, which pulls the average down.
            float speed = moving ? Mathf.Abs(Vector3.Dot(_rb.velocity, _thisT.forward)) : 0f;
            _recentSpeed.Enqueue(speed);
            // Caps the queue at the last 8 samples.
            while (_recentSpeed.Count > 8)
            {
                _recentSpeed.Dequeue();
            }

            // Maps the average to 0..1 by dividing by 10, e.g. 5 gives 0.5 and 12 clamps to 1. The
            // value is forced to 0 whenever no ski is grounded.
            float adjSpeed = moving ? Mathf.Clamp01(_recentSpeed.Average() / 10f) : 0f;
            EventManager.Instance.SetParameter(StringDecoder.GetString(28925865), StringDecoder.GetString(28925886), adjSpeed, _skiingGO);

            if (moving)
            {
                bool isSliding = AnySlidingOnSide();
                // The sound fires only on the change from not sliding to sliding. The flag is left
                // as it was while no ski is grounded.
                if (isSliding != _sliding)
                {
                    if (isSliding)
                        EventManager.Instance.PostEvent(StringDecoder.GetString(28925890), EventAction.PlaySound, null, _skiingGO);

                    _sliding = isSliding;
                }
            }
        }

        bool AnySkiAboveGround()
        {
            for (int i = 0; i < _skis.Length; i++)
            {
                if (_skis[i].GetSkiState().isGrounded)
                    return true;
            }

            return false;
        }

        bool AnySlidingOnSide()
        {
            for (int i = 0; i < _skis.Length; i++)
            {
                if (_skis[i].GetSkiState().IsSlidingOnSide())
                {
                    return true;
                }
            }

            return false;
        }

        #region variables

        Rigidbody _rb;
        Transform _thisT;
        GameObject _machineRootGO;
        CubeSki[] _skis;
        GameObject _skiingGO;

        //Skiing Audio / sfx variables
        Queue<float> _recentSpeed = new Queue<float>();
        bool _sliding;

        #endregion
    }
}
