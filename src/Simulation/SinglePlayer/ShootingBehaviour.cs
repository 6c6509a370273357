/*
 * Aims and fires an AI weapon through its input wrapper and raycast. Tick must run each frame
 * before ShootAt: it clears fire1 and advances the timer, so fire stays held only in frames where
 * ShootAt sets it again. Unless the AI is accurate, it fires only during the first 3 seconds of
 * each 10 and adds random spread to the aim point.
 */
using System;
using Simulation.Hardware.Weapons;
using UnityEngine;

namespace Simulation.SinglePlayer
{
    [Serializable]
    public sealed class ShootingBehaviour
    {
        public bool accurateAI;
        public bool aiFires = true;
        public ShootingBehaviour(Transform thisTransform, AIInputWrapper inputWrapper, AIWeaponRaycast weaponRaycast, float accuracy)
        {
            _thisTransform = thisTransform;
            _inputWrapper = inputWrapper;
            _weaponRaycast = weaponRaycast;
            // Stores the tangent of the accuracy angle so spread grows linearly with distance. For
            // example, 5° gives about 0.0875, and at a distance of 20 each axis is offset within
            // about ±1.75.
            _tanAccuracyRange = Mathf.Tan(accuracy * Mathf.Deg2Rad);
        }

        public void Tick(float dt)
        {
            _inputWrapper.fire1 = 0f;
            _timer += dt;
        }

        public void ShootAt(Vector3 targetPosition)
        {
            if(!aiFires)
                return;

            //shoot 3 seconds in every 10

            if ((_timer % 10f <= 3f || accurateAI))
            {
                _inputWrapper.fire1 = 1f;

                //accuracy adjustment
                if (!accurateAI)
                {
                    float dist = Vector3.Distance(targetPosition, _thisTransform.position);
                    var spread = dist * _tanAccuracyRange;

                    if (dist > 0)
                    {
                        var change = new Vector3(
                            UnityEngine.Random.Range(-spread, spread),
                            UnityEngine.Random.Range(-spread, spread),
                            UnityEngine.Random.Range(-spread, spread));

                        targetPosition += change;
                    }
                }

                // The aim point is written only while firing, so between bursts the previous aim
                // stays.
                _weaponRaycast.aimPoint = targetPosition;
            }
        }

        Transform _thisTransform;
        AIInputWrapper _inputWrapper;
        AIWeaponRaycast _weaponRaycast;
        float _tanAccuracyRange;
        float _timer;
    }
}
