using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// The wheel engine: the wheels behind the robot's centre of mass are motorized and get the forward axis as their
    /// torque up to their top rpm, turning driving each side against the other, and the ones ahead of it steer; with
    /// no input every wheel brakes.
    /// </summary>
    internal sealed class WheelDriver : MonoBehaviour
    {
        private const float SteerAngle = 25f;

        private MachineControl _control;
        private Rigidbody _body;
        private CubeWheel[] _wheels;

        void Start()
        {
            _control = GetComponent<MachineControl>();
            _body = GetComponent<Rigidbody>();
            _wheels = GetComponentsInChildren<CubeWheel>();
        }

        void FixedUpdate()
        {
            bool idle = _control.forwardAxis == 0f && _control.horizontalAxis == 0f;
            foreach (CubeWheel wheel in _wheels)
            {
                Vector3 at = transform.InverseTransformPoint(wheel.transform.position);
                float side = at.x < _body.centerOfMass.x ? 1f : -1f;
                float drive = Mathf.Clamp(_control.forwardAxis + _control.horizontalAxis * side, -1f, 1f);
                wheel.motorized = at.z <= _body.centerOfMass.z;
                bool atTop = Mathf.Abs(wheel.wheelCollider.rpm) >= wheel.maxRPM && wheel.wheelCollider.rpm * drive > 0f;
                wheel.wheelCollider.motorTorque = wheel.motorized && !atTop ? drive * wheel.maxTorque : 0f;
                wheel.wheelCollider.brakeTorque = idle ? wheel.maxTorque : 0f;
                wheel.wheelCollider.steerAngle = wheel.motorized ? 0f : _control.horizontalAxis * SteerAngle;
            }
        }
    }
}
